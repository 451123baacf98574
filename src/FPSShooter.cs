using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fire1 shoots on press. Fire2 must be held continuously for timeRequieredShoot seconds before the
/// charged shot fires.
/// </summary>
public class FPSShooter : MonoBehaviour
{
    //Velocidad del proyectil
    public float projectileSpeed = 30.0f;
    //Tiempo requerido para hacer el disparo secundario
    public float timeRequieredShoot = 2f;
    //Referencia a la camara del Player
    public Camera cam;
    //Referencia al GameObject de un proyectil del disparo secundario
    public GameObject projectile;
    //Referencia al GameObject de un proyectil del disparo principal
    public GameObject projectilePistol;
    //Referencia al GameObject del componente visual de la barra de carga del disparo secundario
    public GameObject chargeBar;
    //Referencia al objecto que indica desde donde se genera el disparo
    public Transform firePoint;
    //Destino del proyectil
    private Vector3 destination;
    //Tiempo transcurrido desde que se inicia el disparo secundario
    private float timeToCharge;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            // Both shots go through the same aiming path and differ only in the prefab spawned.
            ShootProjectile(projectilePistol);
        }
        // Releasing Fire2 for even one frame resets the charge to zero.
        if(Input.GetButton("Fire2"))
        {
            //Si se mantiene el botón, se aumenta el tiempo para poder realizar el disparo
            timeToCharge += Time.deltaTime;
        }
        else
        {
            //Si se deja de pulsar el tiempo de carga se reinicia
            timeToCharge = 0;
        }
        // After a charged shot the timer resets, so holding the button keeps firing one charged
        // shot every timeRequieredShoot seconds.
        if(timeToCharge >= timeRequieredShoot)
        {
            //Se hace un disparo secundario
            ShootProjectile(projectile);
            //Se reinicia el tiempo
            timeToCharge = 0;
        }
        //Mostramos el porcentaje de la barra
        chargeBar.GetComponent<Image>().fillAmount = timeToCharge/timeRequieredShoot;
    }

    /// <summary>
    /// Aims from the screen centre rather than from firePoint, so the bullet converges on the
    /// crosshair even though it spawns offset.
    /// </summary>
    private void ShootProjectile(GameObject bullet)
    {
        //Indicamos desde donde se dispara (MITAD DE LA PANTALLA)
        Ray ray = cam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        // Unlimited range and all layers, so any collider, including the player's own, can become
        // the target.
        RaycastHit hitInfo;
        //Calculamos el destino -> destination es donde se dirigira el objeto
        if (Physics.Raycast(ray, out hitInfo))
        {
            //Si se ha detectado un objeto en medio de la flecha, el proyectil se para en este punto (hit.point)
            destination = hitInfo.point;
        }
        else
        {
            //En caso contrario donde se para la flecha es a una distancia muy lejana.
            destination = ray.GetPoint(1000);
        }
        //Se dispara el proyectil.
        InstantiateProjectile(firePoint, bullet);
    }
    /// <summary>
    /// The prefab must carry a Rigidbody. Speed is constant in magnitude: 30 units/s toward
    /// destination whatever the distance.
    /// </summary>
    private void InstantiateProjectile(Transform firePoint, GameObject bullet)
    {
        //Instanciamos el objeto
        GameObject obj = Instantiate(bullet, firePoint.position, Quaternion.identity);
        //Guardamos su rigidbody
        Rigidbody projectileRB = obj.GetComponent<Rigidbody>();
        //Le modificamos su velocidad.
        projectileRB.velocity = (destination - firePoint.position).normalized * projectileSpeed;
    }
}
