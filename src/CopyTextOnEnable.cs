using UnityEngine;
using System.Collections;

public class CopyTextOnEnable : MonoBehaviour
{
		public TextMesh source;
		public TextMesh destination;
		
		/// <summary>
		/// Keep updating the counters will produce a similer effect seen in games like Shapes and Icons
		/// </summary>
		public bool continous;

		public CopyTextOnEnable ()
		{		
		}

		void OnEnable ()
		{
				destination.text = source.text;
				if (continous) {
						StartCoroutine (slowUpdate ());
				}
				
		}
		IEnumerator slowUpdate ()
		{
				// The loop ends when the object is deactivated; OnDisable also stops it.
				while (gameObject.activeSelf) {
						yield return new WaitForSeconds (0.3f);
						
						//To update more frequently just change the value of these seconds. 0.3f
						destination.text = source.text;
				}
		}
		void OnDisable ()
		{
				StopAllCoroutines ();
		}

	/// <summary>
	/// Copies the text at once for every copier in the scene, whatever their interval.
	/// </summary>
	public static void ForceUpdateAll()
	{
		CopyTextOnEnable[] copiers = FindObjectsOfType<CopyTextOnEnable>();
		for (int i = 0; i < copiers.Length; i++) 
		{
			copiers[i].destination.text = copiers[i].source.text;
		}
	}
}
