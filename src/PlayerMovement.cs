using UnityEngine;

/// <summary>
/// Horizontal movement and gravity are applied as two separate Move calls each frame.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    //Referencia al CharacterController del Player
    public CharacterController controller;
    //Velocidad a la que itra el Player
    public float speed = 12.0f;
    //Gravedad del Player a la que caera
    public float gravity = -9.81f;
    //Referencia al Transform que comprobara si el player esta en el suelo
    public Transform groundCheck;
    //Referencia al radio de la esfera del GameObject que comprobara si colisiona con el suelo
    public float groundDistance = 0.4f;
    //Referencia a la máscara del suelo
    public LayerMask groundMask;
    //Referencia vectorial para poder vectorizar la velocidad del player
    private Vector3 velocity;
    //Indica si se esta en el suelo
    private bool isGrounded;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //Para que el player no caiga al terreno -> Se comprueba que al colocar una esfera en los pies del player esta colisionando con el suelo durante todo el tiempo
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);
        // Stops downward speed from building up while standing. A small negative value keeps the
        // controller pressed to the ground instead of hovering just above it.
        if (isGrounded && velocity.y < 0)
        {
            velocity.y = -2f;
        }
        //Recorrido eje X del teclado
        float x = Input.GetAxis("Horizontal");

        //Recorrido eje Y del teclado
        float z = Input.GetAxis("Vertical");

        //Dirección del movimiento relativa a la orientación del player
        Vector3 move = transform.right * x + transform.forward * z;

        //Le damos la velocidad
        controller.Move(move * speed * Time.deltaTime);

        //Aplicamos la gravedad a la velocidad
        velocity.y += gravity * Time.deltaTime;

        //Aplicamos la gravedad en el player
        controller.Move(velocity * Time.deltaTime);
    }
}
