using UnityEngine;

/// <summary>
/// Grows from minSize to maxSize over timeToIncrase seconds, then leaves a particle and destroys
/// itself. Doors and Life depend on that destruction.
/// </summary>
public class ShockWaveBehavior : MonoBehaviour
{
    //Indicamos el tiempo que dura el shockwave
    public float timeToIncrase = 4.0f;
    //Tamaño minimo que tendra el shockwave
    public Vector3 minSize;
    //Tamaño maximo que alcanzara el shockwave
    public Vector3 maxSize;
    //Daño maximo que provocara el shockwave
    public float damage;
    //Particula
    public GameObject particle;
    //Tiempo transcurrido
    private float timer;
    //Progreso de la interpolación del tamaño
    private float t;
    // Start is called before the first frame update
    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        //El tiempo de cada frame se acumula hasta que el timer llegue al valor de timeToIncrase
        timer = timer + Time.deltaTime;
        // Destroy takes effect after this frame, so the scale below is still updated once more.
        if (timer >= timeToIncrase)
        {
            //Instanciamos la particula de humo
            Instantiate(particle, this.gameObject.transform.position, Quaternion.identity);
            //Destruimos el shockwave
            Destroy(this.gameObject);
        }
        // t reaches about 1 when timer does. Lerp clamps values over 1, so the last frame shows
        // maxSize.
        t = t + Time.deltaTime / timeToIncrase;

        //Colocamos la escala actual del shockwave interpolando desde minSize hasta maxSize segun el progreso t
        transform.localScale = Vector3.Lerp(minSize, maxSize, t);


    }

    //Si una bala entra en el shockwave, la bala se destruye
    public void OnTriggerEnter(Collider other)
    {
        // Bullets that reach the wave are removed, so they cannot pass through it.
        if (other.gameObject.CompareTag("BulletGun") || other.gameObject.CompareTag("Bullet"))
        {
            Destroy(other.gameObject);
        }
    }
}
