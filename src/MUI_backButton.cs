/*
 * Turns a press of MUI_Input.backKeyCode into a Click message sent to the active back button with
 * the smallest world z. It first plays that button's sound unless soundNum is negative.
 */
using UnityEngine;

public class MUI_backButton : MonoBehaviour {
	
	public int soundNum = 0;

	protected static  float handledBackTime = 0;


	// Update is called once per frame
	private void Update () {
		
		if ( MUI_Input.backKeyCode != KeyCode.None && Input.GetKeyDown( MUI_Input.backKeyCode ) ) {

			// unscaledTime is the same for the whole frame, so only the first instance to see the
			// key press acts and the others return.
			if ( handledBackTime == Time .unscaledTime ) {
				return ;
			}
			handledBackTime = Time .unscaledTime;
			
			MUI_backButton[] bbArr = FindObjectsOfType( typeof( MUI_backButton ) ) as MUI_backButton[];
			

			float minZ = 10000;
			MUI_backButton backButton = null;
			
			for ( int i = 0; i < bbArr.Length; ++i ) {
				if ( bbArr[ i ].gameObject.activeInHierarchy == false ) {
					continue;
				}
				
				if ( bbArr[ i ].gameObject.transform.position.z < minZ ) {
					minZ = bbArr[ i ].gameObject.transform.position.z;
					backButton = bbArr[ i ];
				}
				
			}
			if(backButton!=null){
				if ( backButton.soundNum>-1 ) {
					MUI_Sound.Play( backButton.soundNum );
				}
				backButton.gameObject.SendMessage( "Click" );
			}
		}		
	}
}
