/*
 * Gives each MonoBehaviour type T one static access point, found in the scene on first read and
 * then cached.
 */
using UnityEngine;

public class AIMSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;


    public static T instance
    {

        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}
