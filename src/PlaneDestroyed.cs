/*
 * Turns a shot-down plane into a falling wreck. SetupWreck finds a PlaneDestroyed on a child or
 * grandchild of the plane and calls Setup. Setup detaches the wreck, copies speed and angles,
 * throws off about half its child parts as PlanePart debris, moves the smoke onto it and gives it
 * a trigger collider. Update then noses it down, spins it and moves it forward until it touches
 * something or drops below y 0. At that point Bum plays an explosion and destroys it.
 */
using UnityEngine;
using System.Collections;

public class PlaneDestroyed : MonoBehaviour
{
    private float speed;

    private float pitch;
    private float heading;
    private float roll;

    public eFX explGround = eFX.planeGroundExplosion;

    private PlaneSmoke smoke;

    public static bool SetupWreck(PlaneBody plane)
    {
        if(plane==null)
            return false;


        // Searches only two levels deep and uses the first wreck found.
        foreach(Transform child in plane.transform)
        {
            if(child==null)
                continue;

            if(child.GetComponent<PlaneDestroyed>()!=null)
            {
                child.GetComponent<PlaneDestroyed>().Setup(plane);
                return true;
            }

            foreach(Transform child2 in child)
            {
                if(child2==null)
                    continue;

                if(child2.GetComponent<PlaneDestroyed>()!=null)
                {
                    child2.GetComponent<PlaneDestroyed>().Setup(plane);
                    return true;
                }
            }

        }

        return false;
    }

    bool Setup(PlaneBody plane)
    {
        speed = plane.speed;

        smoke = plane.smoke;

        transform.parent = null;

        pitch = transform.localEulerAngles.x;

        // Euler angles come in 0 to 360, so 350 becomes -10 and Update keeps raising it toward 70.
        if(pitch>180)
            pitch -= 360;

        heading = transform.localEulerAngles.y;
        roll = transform.localEulerAngles.z;

        gameObject.SetActive(true);

        foreach(Transform child in transform)
        {
            if(child==null)
                continue;

            // Each child has a 50% chance to fly off. It moves at 90% of plane speed along the
            // wreck's heading, plus three times its offset from the wreck's center.
            if(Random.Range(0,10)<5)
            {
                PlanePart pp = child.gameObject.AddComponent<PlanePart>();
                Vector3 v = (child.position-transform.position)*3;

                pp.Setup(transform.forward*speed*0.9f+v);
            }
        }

        if(smoke!=null)
        {
            smoke.Attach(transform);
        }

        // OnTriggerEnter ignores layers 8 and 9, so the wreck and its debris, both on layer 8, do
        // not set each other off.
        gameObject.layer = 8;

        SphereCollider coll = gameObject.AddComponent<SphereCollider>();
        coll.isTrigger = true;
        // Dividing by the scale keeps the world radius at 1 for a uniformly scaled object.
        coll.radius = 1.0f/transform.localScale.x;

        // A kinematic Rigidbody lets the trigger report contacts while the script moves the
        // object.
        Rigidbody rb = gameObject.AddComponent<Rigidbody>();

        rb.isKinematic = true;
        rb.useGravity = false;

        // Half of the wrecks also get an extra explosion 0.6 to 1 second later, carried along at
        // the wreck's speed.
        if(Random.Range(0,10)<5)
        {
            StartCoroutine(DelayedExplosion());
        }

        return true;
    }

    public IEnumerator DelayedExplosion()
    {
        yield return new WaitForSeconds(Random.Range(0.6f,1.0f));

        FX_Effect fx = FX_Manager.Get(eFX.planeExplosion,transform.position,speed*transform.forward);

        fx.transform.rotation = transform.rotation;
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 9 || other.gameObject.layer == 8)
            return;

        Bum ();
    }

    public void Bum()
    {
        // Below height 15 the blast is a water explosion placed at sea level; otherwise explGround
        // is used unless it is none.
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

        if(smoke!=null)
        {
            StartCoroutine(smoke.Detatch());
        }

        Destroy(gameObject);
    }

    public void Update()
    {
        // Pitch grows 15 degrees per second up to 70, roll spins 300 degrees per second and speed
        // rises 0.2 per second.
        if(pitch<70)
            pitch += Time.deltaTime*15;
        roll += 15*20*Time.deltaTime;

        transform.localEulerAngles = new Vector3(pitch,heading,roll);

        speed += 0.2f*Time.deltaTime;

        transform.position += transform.forward * speed * Time.deltaTime;

        if(transform.position.y<0)
        {
            Bum();
        }
    }
}
