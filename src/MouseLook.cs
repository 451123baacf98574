using UnityEngine;

/// <summary>
/// Attached to the camera. Pitch turns the camera locally, yaw turns playerBody.
/// </summary>
public class MouseLook : MonoBehaviour
{
    //Sensibilidad del ratón para la camara
    public float mouseSensitivity = 100.0f;
    //Referencia del cuerpo del player que se movera dependiendo la posición de la camara
    public Transform playerBody;
    //Rotación en el eje X
    private float xRotation = 0.0f;
    //Indicador de pausa
    private bool inPaused;
    
    // Start is called before the first frame update
    void Start()
    {
        //El juego no esta en pausa
        inPaused = false;
        //El cursor sera invisible y se colocará en medio de la pantalla
        Cursor.lockState = CursorLockMode.Locked;
        // Escape toggles pause, but only mouse look stops here. Time is not frozen.
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Both branches test GetKeyDown in the same frame, so the else-if stops a single press
        // from pausing and resuming at once.
        if (Input.GetKeyDown(KeyCode.Escape) && inPaused == false)
        {
            //Si se pulsa la tecla escape -> El juego se para y el cursor se vuelve a mostrar
            inPaused = true;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && inPaused == true)
        {
            //Si se pulsa la tecla escape -> El juego se reanuda y el cursor se vuelve a colocar en el medio de la pantalla
            inPaused = false;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        if (inPaused == false)
        {
            //Controlamos el recorrido en el eje de X del mouse
            float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
            //Controlamos el recorrido en el eje de Y del mouse
            float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

            //Hacemos menos el mouseY a la rotación en el eje X
            xRotation -= mouseY;
            // Keeps the view from flipping past straight up or straight down.
            xRotation = Mathf.Clamp(xRotation, -90.0f, 90.0f);

            //Cambiamos la rotación local de la camara
            transform.localRotation = Quaternion.Euler(xRotation, 0.0f, 0.0f);
            //Rotamos el cuerpo del player en el eje Y según el mouseX
            playerBody.Rotate(Vector3.up * mouseX);
        }
    }
}
