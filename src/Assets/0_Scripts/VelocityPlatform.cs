using UnityEngine;

public class VelocityPlatform : MonoBehaviour
{
    public Rigidbody2D rb2d; //declarem el Rg
    [SerializeField] public float speed; //la velocitat s'agafa pel inspector per no haver de canviarla en el codi
    public float xMin, xMax; //posicions maxima en x i minima
    Vector3 startPosition; //guardará la posicio inicial
    SpriteRenderer sRenderer; //declarem el renderer
    float xspeed; //es el calcul de la velocitat final despres de comprovar si el keycode s'ha apretat
    
    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position; //guarda la posicio
        sRenderer = gameObject.GetComponent<SpriteRenderer>(); //te les propietas del que s'ha agafat
    }

    // Update is called once per frame
    void Update()
    {
        // If both keys are held, "a" wins because it is checked first.
        if (Input.GetKey("a")) //si es prem la letra a   
            {
            xspeed = -speed; //la velocitat sera igual a speed(que es per inspector i va canviant). a la variable temporal
            }
        else if (Input.GetKey("d"))//si es prem la letra d    
        {
            xspeed = speed; //fic el qeu tens del speed a xspeed
        }
        else //si aquestes lletres no estan apretades
        {
            xspeed = 0; //la velocitat valdrà 0
        }
        
        if (sRenderer.isVisible) //al objecte tenir la propietat de visible haurà de complir els valors d'abaix
        {
            // Motion comes from the rigidbody velocity, so speed is already in units per second
            // and needs no deltaTime. Vertical velocity is always 0.
            rb2d.velocity = new Vector2(xspeed, 0); //perque canvie la velocitat del Rg del valor que li demanem
            // This clamps after physics has moved the body, pulling back any overshoot past xMin
            // or xMax. z is forced to 0.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, xMin, xMax), transform.position.y, 0);//Si s'ha passat del valors clamp, agafara el valor més pròxim d'aquest i assignarà dita posició.
        }
        else //si no es visible
        {
            // This stop is needed because the rigidbody would otherwise keep its last velocity
            // while off-screen.
            rb2d.velocity = new Vector2(0, 0); //la plataforma s'atura
        }
    }
    void OnCollisionEnter2D(Collision2D collision) //quan algo col·lisiona amb el collider
    {
        if (collision.gameObject.tag == "Player") //detecta si el objecte es amb tag Player
        {
            // worldPositionStays true keeps the player at the same world position when it is
            // attached.
            collision.transform.SetParent(transform, true); //si es player es fica dins del Parent/hijo del gameobject (es comporta a l'hora de que el pare es mogui)
        }
    }
    void OnCollisionExit2D(Collision2D collision) //quan algo deixa de col·lisionar amb el collider
    { 
        // This clears the parent of any object that leaves, not only the player.
        collision.transform.SetParent(null); //si es el player el deixa de ser parent
    }
}
