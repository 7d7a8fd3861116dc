/*
 * Forwards dead() to the linked enemy's dead_by_ice, so _ctrl must be set first; collisions only
 * log a message for balloons and do nothing for enemies.
 */
using UnityEngine;

public class IceControl : MonoBehaviour
{
    public EnermyControl _ctrl;
    void Awake()
    {
        
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void dead()
    {
        _ctrl.dead_by_ice();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if ( collision.gameObject.tag == "enermy")
        {
        }
        else if ( collision.gameObject.tag == "balloon")
        {
            Debug.Log("collision Balloon");
        }
    }
}
