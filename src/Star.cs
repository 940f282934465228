/*
 * Moves a star to a target after a delay and reports its arrival. startMove records the start,
 * target and delay and enters Wait; Update counts the delay down, then in Move interpolates
 * linearly over 0.5 seconds, snaps to the target, calls game.starFinish and destroys the object.
 * Start takes the Game from the main camera.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
    public Game game;

    private enum State { Nothing, Wait, Move }
    private State state = State.Nothing;
    private float time;

    private Vector3 destPosition; // in scene coords 
    private Vector3 srcPosition;

    private void Start()
    {
        game = (Game)Camera.main.GetComponent( typeof( Game ) );
    }

    private void Update()
    {
        if( state == State.Wait ) {
            time -= Time.deltaTime;
            if( time <= 0 ) {
                // Move reuses time as elapsed time, so it starts from 0 and any overshoot of the
                // delay is dropped.
                time = 0;
                state = State.Move;
            }
        }
        else if( state == State.Move ) {
            const float TIME = 0.5f;
            // tm is read before time grows, so the first Move frame sits at the start; at a steady
            // 60 fps tm reaches 1 on the 31st Move frame.
            float tm = time / TIME;
            time += Time.deltaTime;
            if( tm >= 1f ) {
                transform.position = destPosition;
                game.starFinish();
                Object.Destroy( gameObject );
            }
            else {
                transform.position = srcPosition + ( destPosition - srcPosition ) * tm;
            }
        }
    }

    public void startMove(float delayTime, Vector3 destPosition)
    {
        time = delayTime;
        srcPosition = transform.position;
        this.destPosition = destPosition;
        // Copying the target's z keeps the motion in one depth plane.
        srcPosition.z = this.destPosition.z;
        state = State.Wait;
    }
}
