// Stand-in for AIPath, the path-following component of an outside pathfinding package. On an open
// field the straight line is the path: each frame the object moves toward target by
// speed × Time.deltaTime while canMove is set.
using UnityEngine;

public class AIPath : MonoBehaviour
{
	public Transform target;

	public bool canMove = true;

	public float speed = 5;

	public virtual void Update ()
	{
		if (!canMove || target == null)
			return;
		Vector3 way = target.position - transform.position;
		float step = speed * Time.deltaTime;
		transform.position = way.magnitude <= step ? target.position : transform.position + way.normalized * step;
	}
}
