/*
 * Homes a bullet on the current player shark, moving it each frame up to 500 units per second
 * toward the shark's position as read in that frame.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public Rigidbody _rb;
    // Use this for initialization
    void Start()
    {
        _rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, GameManager._instance.mg_CurrentShark.transform.position, 500 * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider _obj)
    {
        if (_obj.transform.tag.Contains("Player"))
        {
          
        }

    }
}
