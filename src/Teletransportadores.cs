using UnityEngine;
using System.Collections;

public class Teletransportadores : MonoBehaviour {

	private bool cambiando;

	public virtual bool GetChangingTeletransporter () {
		return cambiando;
	}

	public virtual void SetChangingTeletransporter (bool result) {
		cambiando = result;
	}

	public virtual IEnumerator ChangeTeletransporter (GameObject pad) {
		cambiando = true;
		// The robot lands on the other pad's trigger, whose entry then only clears the flag.
		foreach(Transform otro in transform)
			if(otro.gameObject != pad)
				foreach(Transform t in otro)
					if(t.tag == "Teletransportador1" || t.tag == "Teletransportador2")
						AManager.player.transform.position = t.position;
		yield return null;
		AManager.cinematica = false;
	}
}
