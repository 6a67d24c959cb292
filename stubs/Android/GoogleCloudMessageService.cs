// Stand-in for the Android native plugin's GoogleCloudMessageService: push registration gives a local id at once.
public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
    static int registrations;

    public string registrationId { get; private set; }

    public void RgisterDevice()
    {
        registrationId = "local-reg-" + (++registrations);
    }
}
