/*
 * Shows a tutorial message that fades out once the object it was placed under has been touched,
 * and keeps it lying flat toward the camera while it is on screen. Awake stores the original
 * parent and then detaches, so the message no longer moves with it. Update then polls that
 * object's Objeto or Tocado component each frame. Once it reports touched, the alpha of this
 * renderer and the text renderer is faded toward zero.
 */
using UnityEngine;

public partial class Mensaje_tuto : MonoBehaviour {

	private Transform objeto;
	private bool fade_alpha_off;
	private TextMesh texto;
	private bool visible;

	public virtual void Awake () {
		objeto = transform.parent;
		// Detaching must happen in Awake, after the parent is read, because Update later checks
		// the stored object rather than the hierarchy.
		transform.parent = null;
	}
	
	public virtual void Start () {
		foreach(Transform t in transform)
		{
			if(t.transform.tag == "Texto_dialogo")
			{
				texto =  (TextMesh)t.GetComponent(typeof(TextMesh)) ;
			}
		}
	}
	
	public virtual void Update () {
		if(fade_alpha_off)
		{
			ChangeColor(this.gameObject);
			ChangeColor(texto.gameObject);
		}
		else if(objeto)
		{
			if(objeto.GetComponent(typeof(Objeto)) != null)
			{
				if(((Objeto)objeto.GetComponent(typeof(Objeto))).GetTocada())
				{
					// From here on the first branch runs every frame, so the touch check is never
					// repeated.
					fade_alpha_off = true;
					transform.parent = null;
				}
			}
			else if(objeto.GetComponent(typeof(Tocado)) != null)
			{
				if(((Tocado)objeto.GetComponent(typeof(Tocado))).GetTocada())
				{
					fade_alpha_off = true;
					transform.parent = null;
				}
			}
		}
		if(visible)
		{
			Vector3 forward = ((Camera)Camera.main.GetComponent("Camera")).transform.position;
			forward.y = transform.position.y;
			transform.LookAt(forward);
			// LookAt aims at the camera at this object's own height, then X is forced to 90 so the
			// message lies flat while still turning about Y.
			transform.eulerAngles = new Vector3(90, transform.eulerAngles.y, transform.eulerAngles.z);
		}
	}
	
	public virtual void ChangeColor (GameObject obj) {
		Color cl = obj.GetComponent<Renderer>().material.color;
		// Each frame alpha moves a Time.deltaTime fraction toward zero, so at 60 fps about 1/60 of
		// the remaining alpha goes per frame and it only approaches zero.
		obj.GetComponent<Renderer>().material.color = Color.Lerp(cl, new Color(cl.r, cl.g, cl.b, 0), Time.deltaTime);
	}
	
	public virtual void OnBecameVisible () {
		visible = true;
	}
	
	public virtual void OnBecameInvisible () {
		visible = false;
	}
}
