using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Handles bullet damage, continuous damage while inside a shockwave, lingering damage after
/// leaving, and one distance-based burst when the shockwave expires.
/// </summary>
public class Life : MonoBehaviour
{
    //Controla la vida de un Player o de un Enemigo
    //Vida que tendra el Player o el enemigo.
    public float life = 100;
    //Referencia al GameObject del texto que muestra la vida
    public GameObject textLife;
    //Referencia al shock wave que entra en el trigger
    private GameObject shockWaveObj;
    //Booleana que indica si hay un enemigo dentro del trigger del shockwave
    private bool enemyInside = false;
    //Booleana que indica que el enemigo esta fuera del trigger del shockwave
    private bool enemyGetOut = false;
    //Booleana que indica que la coroutina esta jugando
    private bool coroutinePlay = false;
    //Booleana que indica que la coroutina 2 que controla el daño cuando entre el shockwave esta jugando
    private bool coroutinePlay2 = false;
    //Referencia de la distancia entre el enemigo y el shockwave
    private float distance = 0;

    // Update is called once per frame
    void Update()
    {
        //Mostramos en el texto la vida
        textLife.GetComponent<TextMesh>().text = life.ToString("0");
        // Checked before damage is applied, so damage from this frame only takes effect next
        // frame. Life between 0 and 1 also counts as dead.
        if (life < 1)
        {
            //Si la vida es menor a 1 -> destruimos todo
            Destroy(this.gameObject);
        }
        // Inside a live shockwave: 20 points per second, e.g. 1 second inside costs 20 life.
        if (enemyInside && this.gameObject != null && shockWaveObj != null )
        {
            //Si un enemigo esta dentro del shockwave, la vida se resta por segundo
            life = life - 20.0f * Time.deltaTime;
            // Clearing this lets the lingering damage start again after a later exit.
            coroutinePlay = false;

        }else if(enemyGetOut && this.gameObject != null && coroutinePlay == false)
        {
            //Si el enemigo anteriormente estaba dentro y ya no, jugamos la coroutina que hace daño a traves del tiempo
            coroutinePlay = true;
            // DamagePerTick(20, 4): 20 / (4 / 0.2) = 1 point per tick.
            StartCoroutine(DamagePerTick(20, 4.0f));
        }
        // The burst is applied only once per component lifetime, because coroutinePlay2 is never
        // cleared.
        if (enemyInside && shockWaveObj == null && this.gameObject != null && coroutinePlay2 == false)
        {
            //Si el enemigo estaba dentro pero el shockwave se ha destruido -> Se aplica un daño dependiendo de la distancia que habia con el shockwave
            coroutinePlay2 = true;
            // distance was measured on entry while the wave was small. A distance of 0 or anything
            // over 1.6 gives no burst.
            if (distance > 0 && distance <= 0.4)
            {
                life = life - 100.0f;
            }
            else if (distance > 0.4 && distance <= 0.7)
            {
                life = life - 80.0f;
            }
            else if (distance > 0.7 && distance <= 1)
            {
                life = life - 60.0f;
            }
            else if (distance > 1 && distance <= 1.3)
            {
                life = life - 40.0f;
            }
            else if (distance > 1.3 && distance <= 1.6)
            {
                life = life - 20.0f;
            }
        }
    }
    //Si se colisiona con una bala, se le resta vida
    void OnCollisionEnter(Collision col)
    {
        // Each bullet hit takes 10 life, so 100 life needs 10 hits.
        if (col.gameObject.CompareTag("BulletGun"))
        {
            life = life - 10.0f;
        }
    }
    //Se produce cuando se entre dentro del shockwave
    public void OnTriggerEnter(Collider other)
    {
        // The distance is taken to the wave's centre when the trigger is first touched.
        if (other.gameObject.CompareTag("ShockWave"))
        {
            //Guardamos el shock wave que ha entrado dentro del trigger
            shockWaveObj = other.gameObject;
            //Calculamos la distancia entre el shockwave y el yo
            distance = Vector3.Distance(this.gameObject.transform.position, shockWaveObj.transform.position);
            //Indicamos que el Yo ha entrado dentro de un shockwave
            enemyInside = true;
            //Inidicamos que yo aun no he salido
            enemyGetOut = false;
        }
    }
    //Se produce cuando sales del trigger del shockwave
    public void OnTriggerExit(Collider other)
    {
        // Leaving also sets enemyGetOut, which triggers the lingering damage in Update.
        if (other.gameObject.CompareTag("ShockWave"))
        {
            //Indicamos que ya no estoy dentro
            enemyInside = false;
            //Indicamos que me he salido
            enemyGetOut = true;
        }
    }
    //Coroutine que se jugara cuando se COMPRUEBE que el enemigo ha salido anteriormente del trigger pero aún tiene daño que hacer
    IEnumerator DamagePerTick(float damage, float time)
    {
        //El daño no sera todo daño que queda, sino que se hara a traves del tiempo.
        float damageAmount = damage / (time / 0.2f);
        //Hacemos efectivo el daño que queda a traves del tiempo.
        for (int i = 0; i < damage ; i++)
        {
            //Restamos la vida.
            life = life - damageAmount;
            //Aplicamos un delay
            yield return new WaitForSeconds(0.2f);
        }
    }
}
