/*
 * Destroys this object once its first-layer animation state ends, plus delay.
 */
using UnityEngine;

public class AnimationAutoDestroy : MonoBehaviour
{
    public float delay;

    void Start()
    {
        Destroy(gameObject, GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length + delay);
    }


}
