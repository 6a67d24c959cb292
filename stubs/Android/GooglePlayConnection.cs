// Stand-in for the Android native plugin's GooglePlayConnection: signs in the local account from the player's setting.
public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    // The player's setting --account ID.
    public static string AccountId = "local-player";

    public bool IsConnected { get; private set; }
    public string PlayerId { get; private set; }

    public void Connect()
    {
        IsConnected = !string.IsNullOrEmpty(AccountId);
        PlayerId = IsConnected ? AccountId : null;
    }

    public void Disconnect()
    {
        IsConnected = false;
        PlayerId = null;
    }
}
