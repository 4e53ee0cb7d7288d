/*
 * Tints the robot with the colour saved in settings. On Start, RoboColor takes roboColorIndex from
 * SaveManager's state and applies the matching roboColors entry to every child MeshRenderer, with
 * emission turned off. The same colour goes to the first child LineRenderer and ParticleSystem.
 */
using UnityEngine;

public class PlayerColor : MonoBehaviour
{
    public PlayerColor()
    {
        // Eight entries, so the saved roboColorIndex must be between 0 and 7.
        roboColors = new Color[]
        {
            new Color(1.0f,0,0),
            new Color(0.6f,0.6f,0.6f),
            new Color(0,1.0f,1.0f),
            new Color(0,1.0f,0),
            new Color(1.0f,1.0f,0),
            new Color(1.0f,0.5f,0),
            new Color(0.5f,0.25f,1.0f),
            new Color(1,1,1)
        };
    }

    Color[] roboColors;
    int colorIndex;
    SaveState state;

    // Start is called before the first frame update
    void Start()
    {

        RoboColor();

    }


    /// <summary>
    /// Can be called again to reapply the colour after the saved index changes.
    /// </summary>
    public void RoboColor()
    {

        colorIndex = SaveManager.Instance.state.roboColorIndex;
        MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
        for (int j = 0; j < meshRenderers.Length; j++)
        {
            // Accessing .material gives each renderer its own material instance, so only this
            // robot is tinted.
            meshRenderers[j].material.color = roboColors[colorIndex];
            meshRenderers[j].material.DisableKeyword("_EMISSION");
            GetComponentInChildren<LineRenderer>().material.color = roboColors[colorIndex];
            GetComponentInChildren<ParticleSystem>().startColor = roboColors[colorIndex];
        }

    }
}
