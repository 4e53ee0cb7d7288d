/*
 * Holds two inspector-set Task arrays, exposed through a static instance.
 */
using UnityEngine;
public class RoboC17Tasks : MonoBehaviour 
{
    public static RoboC17Tasks instance;

    public Task[] LevelTask1;
    public Task[] LevelTask2;

    void Awake()
    {
        instance = this;
    }
}
