/*
 * Gives a clickable object press feedback from Down, Up and Click messages. Down shrinks the
 * object by scaleMul, shifts it, swaps in the pressed material and plays a sound; Up restores the
 * saved scale, position and material. The down flag makes Down and Up act once per press. Disable
 * and Enable block presses, show materialDisabled and switch the box and mesh colliders; IsDown
 * reports the press state through a BoolRef.
 */
using UnityEngine;

public class MUI_click_Effect : MonoBehaviour {
    public Material material = null;
    public Material materialDisabled = null;

    public int SoundNumDown = 0;
    public int SoundNumUp = -1;
    public int SoundNumClick = -1;

    public Vector3 offset = new Vector3(0.05f, -0.07f, 0);
	public Vector3 offset2 = new Vector3(0, 0, 0);
    public Vector3 scaleMul = new Vector3( 0.95f, 0.95f, 1 );


    /// <summary>
    /// Scale, position and material saved by Down so that Up can restore them exactly.
    /// </summary>
    Vector3 orgPos;
    Vector3 orgScale;
    Material orgMaterial;
	
    bool down=false;
    bool disabled=false;

	Renderer r;
	void Awake () {
        r = GetComponent< Renderer >();
		
		// With a non-uniform scaleMul, objects that have a box or mesh collider but no Rigidbody
		// get a kinematic, gravity-free one.
		if(scaleMul.x!=scaleMul.y || scaleMul.x!=scaleMul.z || scaleMul.y!=scaleMul.z){
			if(GetComponent<BoxCollider>()!=null || GetComponent<MeshCollider>()!=null){
				if(GetComponent<Rigidbody>()==null){
					Rigidbody rb=gameObject.AddComponent<Rigidbody>();
					rb.useGravity=false;
					rb.isKinematic=true;
				}
			}
		}
		
	}

	void Down() {
		// offset is cleared on every Down, even a blocked one, so the shift actually applied is
		// offset2 alone.
		offset=Vector3.zero;
		if ( disabled ) {
			return ;
		}
		
		if ( down == true ) {
			return;
		}

        down = true;
        
        orgScale = transform.localScale;
        // e.g. localScale (2,2,1) with scaleMul (0.95,0.95,1) becomes (1.9,1.9,1).
        Vector3 newScale = orgScale;
        newScale.x *= scaleMul.x;
        newScale.y *= scaleMul.y;
        newScale.z *= scaleMul.z;
        transform.localScale = newScale;
        
        orgPos = transform.localPosition;
        transform.localPosition += offset + offset2;

        if ( r && material ) {
            orgMaterial = r.material;
            r.material = material;
        }

        if ( SoundNumDown>-1 ) {
			MUI_Sound.Play( SoundNumDown );
        }
    }
    void Up() {
		if ( disabled ) {
			return ;
		}
		if ( down == false) {
			return;
		}

        down = false;

        transform.localScale = orgScale;
        transform.localPosition = orgPos;

        if ( r && material ) {
            r.material = orgMaterial;
        }

        if ( SoundNumUp>-1 ) {
			MUI_Sound.Play(SoundNumUp );
        }


    }
    void Click() {
        if ( SoundNumClick>-1 ) {
			MUI_Sound.Play(SoundNumClick );
        }
    }
    void IsDown(BoolRef isDown) {
        isDown.val=down;
    }

    public void Disable() {
        if ( disabled == false ) {
            // A pending press is released first, so the saved scale and position come back before
            // the object is disabled.
            if ( down == true ) {
                Up();
            }

            disabled = true;

            if ( r && materialDisabled ) {
                // orgMaterial is overwritten here, so Enable restores the material that was in use
                // at the moment of disabling.
                orgMaterial = r.material;
                r.material = materialDisabled;
            }
            BoxCollider[] cols = GetComponents< BoxCollider >();
            foreach( BoxCollider c in cols ) {
                c.enabled = false;
            }
            MeshCollider[] colsM = GetComponents< MeshCollider >();
            foreach( Collider c in colsM ) {
                c.enabled = false;
            }
        }
    }
    public void Enable() {
        if ( disabled == true ) {
            disabled = false;

            if ( r && materialDisabled ) {
                r.material = orgMaterial;
            }
            BoxCollider[] cols = GetComponents< BoxCollider >();
            foreach( Collider c in cols ) {
                c.enabled = true;
            }
            MeshCollider[] colsM = GetComponents< MeshCollider >();
            foreach( Collider c in colsM ) {
                c.enabled = true;
            }
        }
    }
    public void SetEnabled( bool enabled ) {
        if ( enabled == true ) {
            Enable();
        }
        else {
            Disable();
        }
    }
    public void SetDisabled( bool disabled ) {
        if ( disabled == true ) {
            Disable();
        }
        else {
            Enable();
        }
    }
}
