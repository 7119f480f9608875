/*
 * Base for CloudManager's save backends; subclasses keep last-read bytes in data.
 */
using System;
using UnityEngine;

public abstract class SaveCloud : MonoBehaviour 
{
    protected byte[] data;

    public abstract void LoadData();
    public abstract void WriteData(byte[] data, TimeSpan totalPlaytime);
}
