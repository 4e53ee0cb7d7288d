/*
 * Starts this object's animator at a random point in its current layer-0 state so that several
 * copies do not animate in step.
 */
using UnityEngine;

public class MineTimer : MonoBehaviour
{   
    void Start()
    {
        Animator animator = gameObject.GetComponent<Animator>();
        if (animator != null)
        {
            animator.Play(animator.GetCurrentAnimatorStateInfo(0).shortNameHash, 0, Random.Range(0f, 1f));
        }
    }
}
