/*
 * A GameObject pool for _prefab: instantiate reuses a freed object when the queue has one and
 * otherwise creates a new one, and free(obj) deactivates the object and queues it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class obs_object_pool : MonoBehaviour {

        public GameObject _prefab;

        Queue<GameObject> _q_recv = new Queue<GameObject>();

        public GameObject instantiate()
        {
                if (_q_recv.Count <= 0)
                {
                        return ResourceLoad.CreateGameObject(_prefab);
                }

                // A reused object comes back still inactive; the caller must reactivate it.
                return _q_recv.Dequeue();
        }

        public void free(GameObject _o)
        {
                _q_recv.Enqueue(_o);
                _o.SetActive(false);
        }

        public void free()
        {
                // The no-argument free replaces the queue without destroying the objects that were
                // in it.
                _q_recv = new Queue<GameObject>();
        }
}
