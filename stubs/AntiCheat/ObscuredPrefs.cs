// Stand-in for CodeStage AntiCheat's ObscuredPrefs: values kept in plain PlayerPrefs under the "ObscuredPrefs." key prefix (nothing is encrypted).
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        const string KeyPrefix = "ObscuredPrefs.";

        public static bool GetBool(string key, bool defaultValue = false)
        {
            return PlayerPrefs.GetInt(KeyPrefix + key, defaultValue ? 1 : 0) != 0;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(KeyPrefix + key, value ? 1 : 0);
        }
    }
}
