/*
 * Scatters child pieces when execute is set. Each frame it checks the flag and clears it, then
 * launches up to numberOfParticles random children with a random upward velocity, detaching them
 * and enabling their self-destruct component.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionEffect : MonoBehaviour {
    public bool execute;
    public int numberOfParticles;
    public int Force;

	List<GameObject> children;

	void Start () {
		children = new List<GameObject>();
		foreach(Transform child in this.transform){
			children.Add(child.gameObject);
		}
	}

	void Update () {
		if(execute){
            execute = false;
            for(int i = 0; i < numberOfParticles; i++){
                if (children.Count > 0)
                {
                    GameObject child = children[Random.Range(0, children.Count)];
                    child.GetComponent<Rigidbody>().useGravity = true;
                    child.GetComponent<Collider>().enabled = true;
                    Vector3 direction = Random.insideUnitSphere * Force;
                    // Flipping a negative y means every piece flies up or level, never down.
                    if (direction.y < 0)
                    {
                        direction = new Vector3(direction.x, -direction.y, direction.z);
                    }
                    child.GetComponent<Rigidbody>().velocity = direction;
                    child.transform.parent = this.transform.parent;
                    // A removed child is never picked twice, and later runs can only use the
                    // pieces that remain.
                    children.Remove(child);
                    child.GetComponent<DestroyObjectScale>().enabled = true;
                }
            }
		}
	}
}
