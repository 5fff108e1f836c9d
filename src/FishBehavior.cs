/*
 * Moves a school of fish toward a randomly chosen move point at one unit per second during
 * gameplay, picking a new point after reaching the current one. Children tagged "Fish" turn
 * smoothly to face the shared target.
 */
using UnityEngine;

public class FishBehavior : MonoBehaviour
{
    public Transform[] mt_MovePoints;
    private Transform _playerMovePoint;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(GameManager._instance.m_GameState!=GameManager.e_Gamestate.GamePlay)
        {
            return;
        }
        if(_playerMovePoint==null)
        {
            // A new point is drawn only when the previous one has been reached or none has been
            // chosen yet.
            int point = Random.Range(0,mt_MovePoints.Length);
            _playerMovePoint = mt_MovePoints[point].transform;
        }
        if(transform.childCount==0)
        {
            return;
        }

        foreach(Transform fish in this.transform)
        {
            if(fish.tag=="Fish")
            {
                // The direction is taken from the group's position, not each fish's, so all tagged
                // fish turn toward the same heading.
                var rotation = Quaternion.LookRotation(_playerMovePoint.position - transform.position);
                fish.transform.rotation = Quaternion.Slerp(fish.transform.rotation, rotation, Time.deltaTime*10f);
            }
        }

        transform.position = Vector3.MoveTowards(transform.position, _playerMovePoint.position, Time.deltaTime);
        // MoveTowards lands exactly on the target, so this equality holds on arrival and clears
        // the point for the next frame.
        if(transform.position==_playerMovePoint.position)
        {
            _playerMovePoint =null;
        }
    }
}
