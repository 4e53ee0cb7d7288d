/*
 * Base for a component of which one copy lives: the first to wake is kept in s_Instance and any
 * later copy destroys its own GameObject.
 */
using UnityEngine;

namespace TELROLIX.Utilities
{
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T s_Instance;

        protected virtual void Awake()
        {
            if (s_Instance != null)
                Destroy(gameObject);
            else
                s_Instance = (T)this;
        }
    }
}
