// Stand-in for the Android native plugin's AndroidNotificationManager: a toast prints its text.
using System;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    public void ShowToastNotification(string text, int duration)
    {
        Console.WriteLine("toast: " + text);
    }
}
