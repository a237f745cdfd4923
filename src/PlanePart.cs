/*
 * Moves a piece thrown off a wreck as falling debris until it touches something or drops below
 * height 3, then plays an explosion and destroys it.
 */
using UnityEngine;

public class PlanePart : MonoBehaviour
{
    private Vector3 speedV;
    private Vector3 rotateV;

    public eFX explGround = eFX.planeGroundExplosion;

    public void Setup(Vector3 sV)
    {
        speedV = sV;
        // Random.Range with ints returns -3 to 2, so each axis spins at -600 to 400 degrees per
        // second in steps of 200.
        rotateV = new Vector3(Random.Range(-3,3),Random.Range(-3,3),Random.Range(-3,3))*200;

        transform.parent = null;

        gameObject.SetActive(true);

        gameObject.layer = 8;

        SphereCollider coll = gameObject.AddComponent<SphereCollider>();
        coll.isTrigger = true;
        coll.radius = 1.0f/transform.localScale.x;

        Rigidbody rb = gameObject.AddComponent<Rigidbody>();

        rb.isKinematic = true;
        rb.useGravity = false;
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 9 || other.gameObject.layer == 8)
            return;

        Bum ();
    }

    public void Bum()
    {
        // Same blast choice as the wreck: water at sea level below height 15, otherwise explGround
        // unless it is none.
        if(transform.position.y<15)
        {
            Vector3 v = transform.position;
            v.y=0;
            FX_Manager.Get(eFX.waterBigExplosion,v);
        }
        else
        {
            if(explGround !=eFX.none)
            {
                FX_Manager.Get(explGround,transform.position);
            }
        }

        Destroy(gameObject);
    }

    public void Update()
    {
        transform.Rotate(rotateV*Time.deltaTime);

        // Gravity adds 50 per second downward until falling speed reaches 50, and horizontal speed
        // loses 30% of itself per second.
        if(speedV.y>-50)
            speedV.y -= 50*Time.deltaTime;

        speedV.x -= 0.3f*speedV.x*Time.deltaTime;
        speedV.z -= 0.3f*speedV.z*Time.deltaTime;

        transform.position += speedV * Time.deltaTime;

        if(transform.position.y<3)
        {
            Bum();
        }
    }
}
