using UnityEngine;

public class VerticalPlatform : MonoBehaviour
{
    [SerializeField] public float speed;
    public float yMin, yMax;
    private Vector3 _movement;
    public Rigidbody2D Rb2d;
    private Vector3 _currentposition;
    private Vector3 _startposition;
    private SpriteRenderer sRenderer;
    private bool contact;

    // Start is called before the first frame update
    void Start()
    {
        _currentposition = transform.position;
        _startposition = transform.position;
        sRenderer = gameObject.GetComponent<SpriteRenderer>();
        _movement = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the live position each frame so the step and the clamp start from the actual
        // position.
        _currentposition = transform.position;
        //detectar moviment vertical
        if (Input.GetKey("s"))
        {
            // Scaled by deltaTime so speed is in units per second.
            _movement.y = -speed * Time.deltaTime;
        }
        else if (Input.GetKey("w"))
        {
            _movement.y = speed * Time.deltaTime;
        }
        else
        {
            _movement.y = 0;
        }

        if (sRenderer.isVisible) //Quan la plataforma sigui visible per càmara movera, en cas contrari no.
        {
            _currentposition += _movement;
            // This keeps y within [yMin, yMax] and always forces z to 0.
            _currentposition = new Vector3(_currentposition.x, Mathf.Clamp(_currentposition.y, yMin, yMax), 0);//les posicions minima i maxima que pot arribar.
            transform.position = _currentposition;
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Player")
        {
            // Parenting makes the player follow the platform's position changes.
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
