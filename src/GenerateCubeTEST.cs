/*
 * Builds a 10 by 10 by 10 grid of 1000 prefab copies under this object, spaced 0.1 units apart
 * from the local origin.
 */
using UnityEngine;

public class GenerateCubeTEST : MonoBehaviour {

	public GameObject cubePrefab;

	void Start () {
		for(int i = 0; i < 10; i++){
			for(int j = 0; j < 10; j++){
				for(int h = 0; h < 10; h++){
					GameObject cube = Instantiate(cubePrefab, new Vector3(0,0,0), Quaternion.identity);
					cube.transform.parent = this.transform;
					cube.transform.localPosition =new Vector3(0.1f*i, 0.1f*j, 0.1f*h);
				}
			}
		}
	}
	
	void Update () {
	
	}
}
