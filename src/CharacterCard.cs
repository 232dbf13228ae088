using UnityEngine;

/// <summary>
/// Because of ExecuteInEditMode, Start also runs in the editor and creates a copy of charac each
/// time.
/// </summary>
[ExecuteInEditMode]
public class CharacterCard : MonoBehaviour
{
    private Character _character;
    [SerializeField]
    public GameObject charac;

    void Start(){
        Instantiate(charac); 
    }

    // Update is called once per frame
    void Update()
	{
	
    }
}
