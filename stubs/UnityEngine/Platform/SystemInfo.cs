// Stand-in for Unity's SystemInfo (UnityEngine): a fixed device description the host can change.
namespace UnityEngine
{
    public static class SystemInfo
    {
        static SystemInfo()
        {
            Engine.OnReset += ResetState;
        }

        public static int systemMemorySize { get; set; } = 4096;
        public static int graphicsMemorySize { get; set; } = 1024;
        public static int processorCount { get; set; } = System.Environment.ProcessorCount;
        public static string deviceName { get; set; } = "Stand-in Device";
        public static string deviceModel { get; set; } = "Stand-in Model";
        public static string deviceUniqueIdentifier { get; set; } = "00000000000000000000000000000001";
        public static string operatingSystem { get; set; } = "Android OS 10 / API-29";
        public static string graphicsDeviceName { get; set; } = "Stand-in GPU";
        public static DeviceType deviceType { get; set; } = DeviceType.Handheld;
        public static bool supportsGyroscope { get; set; }
        public static bool supportsAccelerometer { get; set; } = true;

        static void ResetState()
        {
            systemMemorySize = 4096;
            graphicsMemorySize = 1024;
            deviceName = "Stand-in Device";
            deviceModel = "Stand-in Model";
            deviceUniqueIdentifier = "00000000000000000000000000000001";
            operatingSystem = "Android OS 10 / API-29";
            deviceType = DeviceType.Handheld;
            supportsGyroscope = false;
            supportsAccelerometer = true;
            processorCount = System.Environment.ProcessorCount;
        }
    }

    public enum DeviceType
    {
        Unknown,
        Handheld,
        Console,
        Desktop
    }
}
