/*
 * Bobs this object's local height in a sine wave while movement input is held, and returns it to
 * midpoint when input stops. Each frame the phase timer advances by bobbingSpeed and wraps at 2π.
 */
using UnityEngine;

public class scr_head_bobber : MonoBehaviour {
 
    float timer = 0.0f;
    public float bobbingSpeed = 0.18f;
    public float bobbingAmount = 0.2f;
    public float midpoint = 2.0f;
    
    // Update is called once per frame
    public void Update () {
        float waveslice = 0.0f;
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
 
        if (Mathf.Abs(horizontal) == 0 && Mathf.Abs(vertical) == 0) {
            timer = 0.0f;
        }
        else {
            // The sine is sampled before the timer advances, so the first moving frame gives
            // sin(0) = 0 and stays at midpoint.
            waveslice = Mathf.Sin(timer);
            timer = timer + bobbingSpeed;
            if (timer > UnityEngine.Mathf.PI * 2.0f) {
                timer = timer - (UnityEngine.Mathf.PI * 2.0f);
           }
         }
         if (waveslice != 0) {
            float translateChange = waveslice * bobbingAmount;
            float totalAxes = Mathf.Abs(horizontal) + Mathf.Abs(vertical);
            // Diagonal input sums to 2 and clamps to 1, so with the defaults the height peaks at
            // 2.0 + 0.2 = 2.2.
            totalAxes = Mathf.Clamp (totalAxes, 0.0f, 1.0f);
            translateChange = totalAxes * translateChange;
            float newPos = midpoint + translateChange;
            transform.localPosition = new Vector3(transform.localPosition.x, newPos, transform.localPosition.z);
        }
            else{
            transform.localPosition = new Vector3(transform.localPosition.x, midpoint, transform.localPosition.z);
        }
    }
    
    public void Main () {
        
    }
} 
