using UnityEngine;

public class HorizontalPlatform : MonoBehaviour
{
    [SerializeField] public float speed;
    public float xMin, xMax;
    private Vector3 _movement;
    public Rigidbody2D Rb2d;
    private Vector3 _currentposition;
    private Vector3 _startPosition;
    private Rigidbody2D rb;
    private SpriteRenderer sRenderer;
    private bool contact;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sRenderer = gameObject.GetComponent<SpriteRenderer>();
        _startPosition = transform.position; //guarda la posicio del gameobject al principi de tot 
        _currentposition = transform.position; //guarda la posicio del gameobject actual
        _movement = Vector3.zero; //la primera vegada que s'inicia el Vector3 _movement es guarda el 0
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the live position each frame so the step and the clamp start from wherever the
        // platform actually is.
        _currentposition = transform.position;
        //detectar moviment horitzontal
        if (Input.GetKey("a")) //si l'input es la tecla "a" el moviment està a "-x"
        {
            // Scaled by deltaTime so speed is in units per second: speed 5 at 60 fps moves about
            // 0.083 per frame.
            _movement.x = -speed * Time.deltaTime; //-x tenint en compte la velocitat i el temps
        }
        else if (Input.GetKey("d")) //si l'input es la tecla "d" el moviment està a "+x"
        {
            _movement.x = speed * Time.deltaTime; //+x tenint en compte la velocitat i el temps
        }
        else
        {
            _movement.x = 0;
        }

        // Keys are still read off-screen, but the step is dropped, so only visible platforms move.
        if (sRenderer.isVisible) //Quan la plataforma sigui visible per càmara movera, en cas contrari no.
        {
            _currentposition += _movement;
            // This keeps x within [xMin, xMax] and always forces z to 0.
            _currentposition = new Vector3(Mathf.Clamp(_currentposition.x, xMin, xMax), _currentposition.y, 0); //les posicions minima i maxima que pot arribar.
            transform.position = _currentposition;
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player") //comporta el player dins l'estat de hijo de la plataforma
        {
            collision.transform.SetParent(this.transform);
        }
        else
        {
            contact = true;
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        contact = false;
        // This clears the parent of any object that stops touching, not only the player.
        collision.transform.SetParent(null); //treu el player de hijo de la plataforma
    }
}
