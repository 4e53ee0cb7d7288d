/*
 * Holds two inspector-set Task arrays, exposed through a static instance.
 */
using UnityEngine;
public class RoboC71Tasks : MonoBehaviour 
{
    public static RoboC71Tasks instance;

    public Task[] LevelTask1;
    public Task[] LevelTask2;

    void Awake()
    {
        instance = this;
    }
}
