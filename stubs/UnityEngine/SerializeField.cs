// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
