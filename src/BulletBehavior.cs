using UnityEngine;

public class BulletBehavior : MonoBehaviour
{
    private bool collided = false;
    private float timer = 0;

    /// <summary>
    /// A hit on anything not tagged BulletGun or Player destroys the bullet, so bullets pass
    /// through each other and the shooter.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        //Si el objeto (proyectil) colisiona con otro objeto, y no es un arma, ni el jugador, ni ya ha colisionado lo destruimos
        if(col.gameObject.tag != "BulletGun" && col.gameObject.tag != "Player" && collided == false)
        {
            // Guards against a second contact in the same physics step calling Destroy again
            // before the object is gone.
            collided = true;
            Destroy(this.gameObject);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        //Si pasan dos segundos este se destruye
        timer = timer + Time.deltaTime;
        // Bullets that hit nothing are removed after two seconds.
        if (timer > 2.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
