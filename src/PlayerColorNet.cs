using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class PlayerColorNet : MonoBehaviour
{
    //These have to be serialized because when we shoot, it doesn't render..don't ask why
    [SerializeField] private ParticleSystem tdParticles;
    [SerializeField] private LineRenderer tdGunLine;

    [SerializeField] private ParticleSystem gyParticles;
    [SerializeField] private LineRenderer gyGunLine;


    NetworkShooter shooter;

    IEnumerator Start()
    {
        shooter = GetComponent<NetworkShooter>();


        yield return new WaitForSeconds(0.1f);//wariness the delay!!

        RoboColor();

    }

    public void RoboColor()
    {

        MeshRenderer[] balls = GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < balls.Length; i++)
        {

            balls[i].material.color = shooter.color;
        }


        tdParticles.startColor = shooter.color;//set the particles color
        gyParticles.startColor = shooter.color;//set the particles color

        tdGunLine.material.color = shooter.color;
        gyGunLine.material.color = shooter.color;

    }
}
