/*
 * Moves the camera by fixed steps each frame whenever the player gets too far from it along x or
 * y.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public GameObject camera;
    public GameObject player;
    double cameraspacey;
    double cameraspacex;
    // Update is called once per frame
    void Update()
    {
        cameraspacey = player.transform.position.y - camera.transform.position.y;
        cameraspacex = player.transform.position.x - camera.transform.position.x;
        // With an unrotated transform, a player 13 units right of the camera ends 12 units left of
        // it after one 25-unit step.
        if (cameraspacex > 12.5)
        {
            camera.transform.position += transform.right * 25;
        }
        else if (cameraspacex < -12.5)
        {
            transform.position -= transform.right * 25;
        }
        if (cameraspacey > 7)
        {
            camera.transform.position += transform.up * 14;
        }
        else if (cameraspacey < -7)
        {
            transform.position -= transform.up * 14;
        }

    }
}
