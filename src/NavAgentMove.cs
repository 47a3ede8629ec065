/*
 * Moves a NavMeshAgent: a non-police agent walks to the point the mouse clicks on, and a police
 * agent chases FollowObject every frame. Once the agent has stopped within stopping distance of
 * its target, it faces the target (unless MyEnemyAI reports it dead), stops the walk animation and
 * calls Attack on every such frame.
 */
using UnityEngine;
using UnityEngine.AI;


public class NavAgentMove : MonoBehaviour {
    private NavMeshAgent agent;
	public GameObject FollowObject;
	public bool police;
	private Animator anim;
	AIEnemyHit AIEnemH;
	MyEnemyAI MEA;

	public GameObject[] Wheels;


	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent> ();
		anim = GetComponent<Animator> ();
		AIEnemH = GetComponent<AIEnemyHit> ();
		MEA = GetComponent<MyEnemyAI>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!police)
		{
	        if (Input.GetMouseButtonDown(0))
	        {
	            RaycastHit hit;
	            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	            if (Physics.Raycast(ray, out hit))
	            {
	                agent.SetDestination(hit.point);
	            }
	        }
		}else if(FollowObject)
		{
				agent.SetDestination (FollowObject.transform.position);
		}
		if (FollowObject) {
			// The agent must have zero speed and be in range; otherwise it is treated as still
			// walking.
			if (agent.velocity.magnitude <= 0 && Vector3.Distance (FollowObject.transform.position, this.gameObject.transform.position) <= agent.stoppingDistance) {

				if (FollowObject && !MEA.isDead) {
					transform.LookAt (FollowObject.transform);
				}
				if(FollowObject.name == "Gangster")
				{
					print ("IT IS GANGSTER");
				}
				anim.SetBool ("Walking", false);
				anim.SetFloat ("AxisY", 0); 
				AIEnemH.Attack ();
			}
			else {
				anim.SetBool ("Walking", true);
				anim.SetFloat ("AxisY", 1); 
			}
		}
	}
}
