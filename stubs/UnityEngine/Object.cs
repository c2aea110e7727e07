// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. As in the engine, a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost.objects)
            {
                T found = go.GetComponent<T>();
                if (go.activeInHierarchy && found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return (aNull || bNull) ? (aNull && bNull) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other is null && this == null);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
