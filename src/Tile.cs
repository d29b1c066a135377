/*
 * One coloured square of the tile grid that eases toward a target position, flashes toward white
 * when told to shine, and fades while moving outward. init resets colour and flags for reuse,
 * showAtPostion and moveOut set the target, and FixedUpdate drives motion and colour on GameTime.
 * hide parks it at x = 100 and stops all updates.
 */
using UnityEngine;

public class Tile : MonoBehaviour {

    public Transform plane1;

    public Transform plane2;

    /// <summary>
    /// Target for the easing in FixedUpdate. showAtPostion places the tile at five times this value
    /// so it glides inward to it, and moveOut scales it by five so it glides back out.
    /// </summary>
    Vector3 position;
    bool isMoveOut;
    float delay;
    /// <summary>
    /// A value of -1 means no pending flash, and shine sets both timers to the current time.
    /// </summary>
    float shineTime = -1 ;
    Vector3 shineSpeed = new Vector3();
    float secondShineTime = -1;
    bool isShining;
    float whiteTime;

    public bool isHidden;

    Color color;

    Renderer psRenderer;
    ParticleSystem ps;



    public void init(Color color) {
        this.color = color;
        if(plane1 == null){
            plane1 = this.transform.Find("Plane1");
            psRenderer = plane1.GetComponent<Renderer>();
            ps = plane1.GetComponent<ParticleSystem>();
        }
        psRenderer.material.color = color;
        isHidden = false;
        isMoveOut = false;
        isShining = false;
    }

    public void hide() {
        isHidden = true;
        // Detached from the grid parent so it stays parked regardless of the grid.
        transform.parent = null;
        transform.position = new Vector3(100, 0, 0);
    }

    public void showAtPostion(Vector3 position) {
        this.position = position;
        transform.localPosition = new Vector3(position.x * 5, 
            position.y * 5,
            position.z * 5);
    }

    public void SetSize(float size) {
        plane1.transform.localScale = Vector3.one * size;
    }

    /// <summary>
    /// Queues two flashes, one after delay seconds and one 0.7 seconds after the call. It is
    /// ignored while hidden.
    /// </summary>
    public void shine(float delay) {
        if (isHidden) {
            return;
        }
        shineTime = secondShineTime = GameTime.time;
        this.delay = delay;
    }

    void addShineObj() {
        isShining = true;
        // Rates are set so that 0.2 seconds of rising brings each channel to about 1, e.g. red 0.5
        // rises at 2.5 per second, adding 0.5.
        shineSpeed.x = (1 - color.r) * 5;
        shineSpeed.y = (1 - color.g) * 5;
        shineSpeed.z = (1 - color.b) * 5;
        whiteTime = GameTime.time;
    }

    public void moveOut() {

        if (isHidden) {
            return;
        }
        isMoveOut = true;
        position = new Vector3(position.x * 5,
                position.y * 5,
                position.z * 5);
    }

    void FixedUpdate() {

        if (isHidden) {
            return;
        }
        // Timers count as unset when not positive, so a shine started at GameTime.time 0 would
        // never fire.
        if (shineTime > 0 && GameTime.time - shineTime >= delay)
        {
            shineTime = -1;
            addShineObj();
        }

        if (secondShineTime > 0 && GameTime.time - secondShineTime > 0.7f)
        {
            secondShineTime = -1;
            addShineObj();
        }


        if (isShining)
        {
            Color newColor = plane1.GetComponent<Renderer>().material.color;
            // Brightens for 0.2 seconds and darkens at the same rate for the next 0.2, then snaps
            // to the base colour, which restores it exactly after uneven frame steps.
            if (GameTime.time - whiteTime < 0.2f)
            {
                newColor.r += shineSpeed.x * GameTime.deltaTime;
                newColor.g += shineSpeed.y * GameTime.deltaTime;
                newColor.b += shineSpeed.z * GameTime.deltaTime;
            }
            else if (GameTime.time - whiteTime < 0.4f)
            {
                newColor.r -= shineSpeed.x * GameTime.deltaTime;
                newColor.g -= shineSpeed.y * GameTime.deltaTime;
                newColor.b -= shineSpeed.z * GameTime.deltaTime;
            }
            else if (GameTime.time - whiteTime > 0.4f)
            {
                newColor = color;
                isShining = false;
            }

            plane1.GetComponent<Renderer>().material.color = newColor;
        }



        // Each step covers 5 * deltaTime of the remaining gap, e.g. with deltaTime 0.02 a tile 1
        // unit away moves 0.1, then 0.09, until it is within 0.001.
        if ((transform.localPosition - position).magnitude > 0.001f)
        {
            Vector3 nowPosition = transform.localPosition;

            nowPosition.x += (position.x - nowPosition.x) * GameTime.deltaTime * 5;
            nowPosition.y += (position.y - nowPosition.y) * GameTime.deltaTime * 5;
            nowPosition.z += (position.z - nowPosition.z) * GameTime.deltaTime * 5;

            transform.localPosition = nowPosition;

            // Alpha drops by one per second only while the tile is still moving, so the fade stops
            // once it reaches its outward target.
            if (isMoveOut) {
                Color psColor = plane1.GetComponent<Renderer>().material.color;
                psColor.a -= GameTime.deltaTime;
                psRenderer.material.color = psColor;
            }
        }
	}
}
