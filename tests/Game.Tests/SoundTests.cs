using Xunit;

public class SoundTests
{
    // The main theme plays from the intro to the door; the lobby plays the chosen character's title track alone.
    [Fact]
    public void TitleTrackFollowsTheSceneAndTheCharacter()
    {
        using var play = new Play();
        play.Run("wait 1");
        Assert.True(PeltaTixSound.instance.BGM_MAIN.isPlaying);
        play.Home();
        Assert.True(PeltaTixSound.instance.BGM_CA_TITLE.isPlaying);
        Assert.False(PeltaTixSound.instance.BGM_MAIN.isPlaying);
        play.Run("tap PlayerKindSelect Player03", "wait 2");
        Assert.True(PeltaTixSound.instance.BGM_CK_TITLE.isPlaying);
        Assert.False(PeltaTixSound.instance.BGM_CA_TITLE.isPlaying);
    }
}
