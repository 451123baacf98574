using UnityEngine;

/// <summary>
/// Charged shot: on its first contact with anything not tagged Bullet or Player, it spawns one
/// shockwave at its position.
/// </summary>
public class ProjectileBehavior : MonoBehaviour
{
    //Inidica si se ha colisionado con otro elemento
    private bool collided = false;
    //Tiempo transcurrido desde que se ha instanciado
    private float timer = 0;
    //Referencia al shock wave que se instanciara al colisionar
    public GameObject shockWave;

    /// <summary>
    /// It ignores the "Bullet" tag, while BulletBehavior ignores "BulletGun".
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        //Si el proyectil colisiona con algun objeto que no es una bala ni el jugador -> Se instancia el shockwave y se destruye el proyectil
        if(col.gameObject.tag != "Bullet" && col.gameObject.tag != "Player" && collided == false)
        {
            // Set before Instantiate so extra contacts in the same step cannot spawn a second
            // shockwave.
            collided = true;
            Instantiate(shockWave, this.gameObject.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        //Si pasan dos segundos este se destruye
        timer = timer + Time.deltaTime;
        // If the shot expires without hitting anything, no shockwave is created.
        if (timer > 2.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
