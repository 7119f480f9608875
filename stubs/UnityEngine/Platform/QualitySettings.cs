// Stand-in for Unity's QualitySettings (UnityEngine): a list of level names and the current level, and settings held as values.
namespace UnityEngine
{
    public static class QualitySettings
    {
        static readonly string[] levelNames = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = 3;

        static QualitySettings()
        {
            Engine.OnReset += ResetState;
        }

        public static string[] names => (string[])levelNames.Clone();
        public static int vSyncCount { get; set; } = 1;
        public static int masterTextureLimit { get; set; }
        public static float shadowDistance { get; set; } = 40f;
        public static float lodBias { get; set; } = 1f;
        public static int maximumLODLevel { get; set; }
        public static int pixelLightCount { get; set; } = 2;
        public static int antiAliasing { get; set; }
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            // Only the stored index changes. The shadow, texture, anti-aliasing and other values
            // keep what they held, whereas Unity applies the chosen level's own settings.
            // applyExpensiveChanges is ignored.
            level = System.Math.Clamp(index, 0, levelNames.Length - 1);
        }

        public static void IncreaseLevel(bool applyExpensiveChanges = false) => SetQualityLevel(level + 1);

        public static void DecreaseLevel(bool applyExpensiveChanges = false) => SetQualityLevel(level - 1);

        static void ResetState()
        {
            level = 3;
            vSyncCount = 1;
            masterTextureLimit = 0;
            shadowDistance = 40f;
            lodBias = 1f;
            maximumLODLevel = 0;
            pixelLightCount = 2;
            antiAliasing = 0;
            shadows = ShadowQuality.All;
        }
    }

    public enum ShadowQuality
    {
        Disable,
        HardOnly,
        All
    }
}
