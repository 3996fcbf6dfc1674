using UnityEngine;

public class walkingSound : MonoBehaviour
{
    public AudioSource walkingSource;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.W)||Input.GetKey(KeyCode.A)||Input.GetKey(KeyCode.S)||Input.GetKey(KeyCode.D)){
            walkingSource.volume = 1;
        } else {
            walkingSource.volume = 0;
        }
    }
}
