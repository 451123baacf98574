using UnityEngine;

/// <summary>
/// Walks the wayPoints in order and loops back to the start. The array must not be empty.
/// </summary>
public class PatrolingEnemy : MonoBehaviour
{
    //Array de gameobjects que indican la ruta del enemigo
    public GameObject[] wayPoints;
    //Indica el waypoint actual
    private int current;
    //Radio del waypoint
    private float wpRadius = 1.0f;
    //Velocidad del enemigo
    public float speed;

    // Update is called once per frame
    void Update()
    {
        //Si el enemigo llega al objetivo actual -> El waypoint actual sera el siguiente
        if (Vector3.Distance(wayPoints[current].transform.position, transform.position) < wpRadius)
        {
            // Advances only one waypoint per frame, even if several lie inside the radius.
            current++;
            if (current >= wayPoints.Length)
            {
                current = 0;
            }
        }
        //Movemos al enemigo hacia el destino
        this.transform.position = Vector3.MoveTowards(transform.position, wayPoints[current].transform.position, Time.deltaTime * speed);
    }
   
}
