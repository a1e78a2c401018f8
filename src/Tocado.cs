using UnityEngine;

public class Tocado : MonoBehaviour {

	private bool tocada;

	public virtual void SetTocada (bool result) {
		tocada = result;
	}

	public virtual bool GetTocada () {
		return tocada;
	}
}
