/*
 * Shows damage-style text from a fixed pool of objects. ShowPopUpText takes the first inactive
 * object, sets its text to "-" plus the amount and its colour, activates it and moves it under
 * this transform. Each show is counted. Once the count equals the pool size, ResetQue, called
 * every frame, deactivates all the active objects, moves them back under the reference parent and
 * resets the count.
 */
using UnityEngine;
using UnityEngine.UI;
namespace MelvoLor{
	public class PopUpText_Manager : MonoBehaviour
	{
		SpawnPoolManager SpawningPool_Manager;
		public GameObject[] PopUpText_Objects;
		public int PopUpText_OutOfQue_Count = 0;
		public Transform PopUpText_Ref_Parent;

		void Start(){
			if(PopUpText_Ref_Parent == null)
			{
				// If no parent is assigned, the first child component of type PopUpText_Ref_Parent
				// supplies it.
				PopUpText_Ref_Parent = GetComponentInChildren<PopUpText_Ref_Parent>().transform;
			}
			HidePopUpText_Objects();
			Put_PopUpText_In_ObjectPool();
		}

		void Update(){
			ResetQue();
		}

		public void Put_PopUpText_In_ObjectPool(){
			for(int i = 0; i < PopUpText_Objects.Length; i++){
				SpawningPool_Manager = GetComponent<SpawnPoolManager>();
			}
		}

		/// <summary>
		/// For example, an amount of 12.5 shows "-12.5". If every object is already active, nothing
		/// is shown and the count does not change.
		/// </summary>
		public void ShowPopUpText(float amount, Color colorValue){
			
			foreach (GameObject gObj in PopUpText_Objects){
				
				if(!gObj.activeInHierarchy){
					gObj.GetComponent<Text>().text = "-" + amount.ToString();
					gObj.GetComponent<Text>().color = colorValue;
					gObj.SetActive(true);
					PopUpText_OutOfQue_Count++;
					gObj.transform.SetParent(this.transform);
					
					break;
				}
			}
		}

		public void ResetQue(){
				// The pool resets only when every object has been shown since the last reset. With
				// 5 objects, the fifth show triggers the reset.
				if(PopUpText_OutOfQue_Count == PopUpText_Objects.Length){
					PopUpText_OutOfQue_Count = 0;
					foreach (GameObject gObj in PopUpText_Objects){
						if(gObj.activeInHierarchy){
							gObj.SetActive(false);
								gObj.transform.SetParent(PopUpText_Ref_Parent);
							
						}
					}
				}
		}

		public void HidePopUpText_Objects(){
			foreach (GameObject gObj in PopUpText_Objects){
					if(gObj.activeInHierarchy){
						gObj.transform.SetParent(PopUpText_Ref_Parent);
						gObj.SetActive(false);
						
					}
				}
		}
	}

}
