using UnityEngine;

/// <summary>
/// Makes billboard UI, such as the health text, face the camera.
/// </summary>
public class UIFacePlayer : MonoBehaviour
{
    //Indicamos la camara principal
    Camera cameraToLookAt;
    // Start is called before the first frame update
    void Start()
    {
        //Colocamos que la camara a la que mira sera la principal
        cameraToLookAt = Camera.main;
    }

    //Se realiza en el momento en el que se ha actualizado la transform (posición) de todos los objetos del juego, es el ultimo en actualizarse
    void LateUpdate()
    {
        //Colocamos la transform de la camara para que el GameObject siempre este mirando hacia la camara SIEMPRE.
        transform.LookAt(cameraToLookAt.transform);
        //Alineamos la rotación con la dirección de la camara para que el texto no se vea invertido
        transform.rotation = Quaternion.LookRotation(cameraToLookAt.transform.forward);
    }
}
