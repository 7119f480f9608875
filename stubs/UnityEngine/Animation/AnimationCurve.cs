// Stand-in for Unity's AnimationCurve and Keyframe (UnityEngine): keys evaluated by Hermite interpolation with their tangents, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keyframe here holds no weights or weighted mode, so every segment is a plain Hermite curve,
    /// unlike Unity, whose Keyframe also carries inWeight, outWeight and weightedMode.
    /// </summary>
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> keyList = new List<Keyframe>();

        public WrapMode preWrapMode = WrapMode.ClampForever;
        public WrapMode postWrapMode = WrapMode.ClampForever;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public AnimationCurve()
        {
        }

        public Keyframe[] keys
        {
            get => keyList.ToArray();
            set
            {
                keyList.Clear();
                if (value != null)
                {
                    keyList.AddRange(value);
                }
                keyList.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length => keyList.Count;

        public Keyframe this[int index] => keyList[index];

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));
        }

        /// <summary>Adds a key with smooth tangents (the slope between its neighbours); returns its index, or -1 if a key has that time.</summary>
        public int AddKey(float time, float value)
        {
            int index = AddKey(new Keyframe(time, value));
            if (index >= 0)
            {
                SmoothTangents(index);
            }
            return index;
        }

        public int AddKey(Keyframe key)
        {
            if (keyList.Exists(k => k.time == key.time))
            {
                return -1;
            }
            int index = keyList.FindIndex(k => k.time > key.time);
            if (index < 0)
            {
                index = keyList.Count;
            }
            keyList.Insert(index, key);
            return index;
        }

        /// <summary>
        /// When another key already has key.time, this stub returns -1 with the old key removed and
        /// nothing inserted, unlike Unity, which inserts the key at the old key's time instead.
        /// </summary>
        public int MoveKey(int index, Keyframe key)
        {
            keyList.RemoveAt(index);
            int result = AddKey(key);
            return result;
        }

        public void RemoveKey(int index)
        {
            keyList.RemoveAt(index);
        }

        public void SmoothTangents(int index, float weight = 0f)
        {
            Keyframe k = keyList[index];
            int prev = Math.Max(index - 1, 0);
            int next = Math.Min(index + 1, keyList.Count - 1);
            float dt = keyList[next].time - keyList[prev].time;
            float slope = dt == 0f ? 0f : (keyList[next].value - keyList[prev].value) / dt;
            k.inTangent = slope;
            k.outTangent = slope;
            keyList[index] = k;
        }

        public float Evaluate(float time)
        {
            int count = keyList.Count;
            if (count == 0)
            {
                return 0f;
            }
            Keyframe first = keyList[0];
            Keyframe last = keyList[count - 1];
            if (count == 1)
            {
                return first.value;
            }
            float span = last.time - first.time;
            if (time < first.time)
            {
                time = Wrap(preWrapMode, time, first.time, span);
            }
            else if (time > last.time)
            {
                time = Wrap(postWrapMode, time, first.time, span);
            }
            if (time <= first.time)
            {
                return first.value;
            }
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 1;
            while (keyList[i].time < time)
            {
                i++;
            }
            return Hermite(keyList[i - 1], keyList[i], time);
        }

        static float Wrap(WrapMode mode, float time, float start, float span)
        {
            if (span <= 0f)
            {
                return time;
            }
            float t = time - start;
            switch (mode)
            {
                case WrapMode.Loop:
                    return start + (t - Mathf.Floor(t / span) * span);
                case WrapMode.PingPong:
                    float p = t - Mathf.Floor(t / (2f * span)) * 2f * span;
                    return start + (p > span ? 2f * span - p : p);
                default:
                    return time;
            }
        }

        static float Hermite(Keyframe a, Keyframe b, float time)
        {
            float dt = b.time - a.time;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
            {
                return a.value;
            }
            float t = (time - a.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
        }
    }
}
