/*
 * Base for a component of which one copy lives, kept in s_Instance when it wakes.
 */
using UnityEngine;

namespace TELROLIX.Utilities
{
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T s_Instance;

        protected virtual void Awake()
        {
            s_Instance = (T)this;
        }
    }
}
