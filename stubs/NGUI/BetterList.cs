// Stand-in for NGUI's BetterList<T>: a plain growable array with a public size.
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unlike NGUI's BetterList, this stub has no Remove, Insert, Contains, IndexOf, Pop or Sort.
/// </summary>
public class BetterList<T> : IEnumerable<T>
{
    public T[] buffer;
    public int size;

    public T this[int i]
    {
        get => buffer[i];
        set => buffer[i] = value;
    }

    public void Add(T item)
    {
        if (buffer == null)
        {
            buffer = new T[32];
        }
        else if (size == buffer.Length)
        {
            System.Array.Resize(ref buffer, size << 1);
        }
        buffer[size++] = item;
    }

    public void Clear() => size = 0;

    public T[] ToArray()
    {
        T[] result = new T[size];
        if (size > 0)
        {
            System.Array.Copy(buffer, result, size);
        }
        return result;
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; i++)
        {
            yield return buffer[i];
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
