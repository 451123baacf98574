using UnityEngine;

/// <summary>
/// A door breaks only once the shockwave that touched it has expired, not on first contact.
/// </summary>
public class DoorBehavior : MonoBehaviour
{
    //Booleana que indica que ha entrado un shockwave
    private bool shockWaveDetected = false; 
    //Referencia al shockwave que ha entrado en el trigger
    private GameObject shockWaveObj;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //Si se ha detectado un shockwave, y este ya no existe -> destruimos la puerta
        if(shockWaveDetected && shockWaveObj == null)
        {
            // A destroyed Unity object compares equal to null, so this fires after the shockwave
            // destroys itself.
            Destroy(this.gameObject);
        }
    }

    public void OnTriggerEnter(Collider other)
    {

        // Only the most recent shockwave is kept; a later one replaces the reference.
        if (other.gameObject.CompareTag("ShockWave"))
        {
            //Indicamos que se ha encontrado un shockwave
            shockWaveDetected = true;
            //Guardamos el shockwave
            shockWaveObj = other.gameObject;
        }
    }
}
