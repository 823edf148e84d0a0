// Stand-in for the OneSignal push-notification SDK: starting it only prints the app id.
using System;

public static class OneSignal
{
    public static Builder StartInit(string appId)
    {
        Console.WriteLine("OneSignal: init " + appId);
        return new Builder(appId);
    }

    public class Builder
    {
        private readonly string appId;

        internal Builder(string appId)
        {
            this.appId = appId;
        }

        public void EndInit()
        {
            Console.WriteLine("OneSignal: started " + appId);
        }
    }
}
