using UnityEngine;

/// <summary>
/// This holds a reference to a bus; Start is empty.
/// </summary>
public class rotaearound : MonoBehaviour {
    public GameObject bus;
   
        // Use this for initialization
        void Start () {
    }
}
