/*
 * Each physics step, colours this object's UI Image green while the shared Dratelin_Net instance
 * reports Connected, and red otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelvoLor{
	public class ConnectionStatusColorSignal : MonoBehaviour
	{
		void FixedUpdate()
		{
			if(Dratelin_Net._Script.Connected){
				gameObject.GetComponent<Image>().color = Color.green;
			}else{
				gameObject.GetComponent<Image>().color = Color.red;
			}
		}
	}

}
