using UnityEngine;

public class LeapLordMovement : MonoBehaviour
{
    public Rigidbody2D Rb2d; //cartitzem el rigidbody de l'objecte
    float _jumpCharge; //variable local per calcular el temps
    Vector2 _jumpForce; //altura del salt
    bool isOnPlatform; //si el personatge eta a terra
    Rigidbody2D platformRBody; //variable per saber el rigidbody del que estigui el personatge a sobre

    private void Start() 
    {
        isOnPlatform = false; //al iniciar el personatge no esta assegut a ninguna plataforma
        _jumpCharge = 0; //el temps de carrega inicial es 0 perque no s'ha apretat l'espai
    }
    void Update()
    {

        ChargeJump();
            // A jump fires only on the release frame while grounded; a release in the air keeps
            // the charge for the next grounded release.
            if (Input.GetKeyUp(KeyCode.Space) && isOnPlatform == true) //detecta quan s'allibera l'espai i salta si el personatge esta assegut a un plataforma
        {
            isOnPlatform = false; //es posa com si el personatge ja no estigues assegut
            // Example: a full 1.5 s hold gives an upward velocity of 10.5. The x of _jumpForce is
            // never set, so horizontal velocity becomes 0.
            _jumpForce.y = 7 * _jumpCharge; //la forca rebuda es en y (amunt) i el multiplica per els segons que s'ha apretat l'espai
            Rb2d.velocity = _jumpForce; //aquesta velocitat la guarda en el Rb2d
            _jumpCharge = 0;
             
        }
        
    }
    void ChargeJump()
        {
            if (Input.GetKey(KeyCode.Space)) //mentre s'apreta l'espai
            {

                if (_jumpCharge < 1.5) //si el temps es menor a 1.5 segonds puga anar comptant
                {
                    _jumpCharge += Time.deltaTime; //el temps s'esta comptant
                }
                else { _jumpCharge = 1.5f; }; //no deixa que el temps es passi de 1.5 segons, si es va passant, es queda constant a 1.5
            }
        }
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision counts as landing, including touching a wall or ceiling.
        isOnPlatform = true; //si detecta que el personatge colissiona amb qualsevol objecte esta assegut
    }
}
