/*
 * Handles a ball's contacts and, in one-player mode, a computer-controlled shot. Goal triggers
 * report the goal to controlEclipse and destroy the ball. Other collisions play a bounce sound,
 * and pivotejug_R_prefrab hits may stop the ball. When the ball is nearly still near a
 * pivotejug_R_prefrab, Update pins it to a "toque" point, spins that rod's pivot and an arrow of
 * random length, then either passes or shoots at GolRojo. The shot is sent through
 * fuerzaAPelotaEnControlJugador, which fills controljugador's force fields. Start must run first
 * because every later step uses the objects it caches.
 */
using System;



using UnityEngine;



[Serializable]

public class colisionbola : MonoBehaviour {

	
	private GameObject control;

	
	private controljugador scriptcontrol;

	
	private Component scriptControlEclipse;

	
	public AudioClip rebote;

	
	private Component maindb;

	
	/// <summary>
	/// Filled in Start from dbAccess; only the value 1 allows the computer turn in Update.
	/// </summary>
	private int numPlayers;

	
	private GameObject ball;

	
	private bool IA_activa;

	
	private Transform objetoIA;

	
	private GameObject flecha;

	
	private Transform toqueP;

	
	/// <summary>
	/// Holds whole degrees 0 to 359, because the integer Range excludes its upper bound.
	/// </summary>
	private float anguloATirar;

	
	private bool activarTirar;

	
	private bool activarTirarFinal;

	
	/// <summary>
	/// 0 means pass to another rod and 1 means shoot at GolRojo; Range(0,2) yields only these two
	/// values.
	/// </summary>
	private int aleatoriopasar;

	
	private float nextScale;

	
	/// <summary>
	/// Zero means no shot is pending; otherwise the ball is released once Time.time passes this
	/// value.
	/// </summary>
	private float nextAPuerta;

	
	private GameObject golRojo;

	
	public AudioClip boing;

	public virtual void Start() {
		control = GameObject.Find("control_prefrab");
		scriptcontrol = (controljugador)control.GetComponent("controljugador");
		scriptControlEclipse = GameObject.Find("Main Camera").GetComponent("controlEclipse");
		maindb = GameObject.Find("BBDD_Prefrabs").GetComponent("dbAccess");
		// SendMessage returns nothing, so the receiver writes the count into this array; if
		// nothing writes it, "0" parses to 0 players.
		string[] n = new string[1];
		n[0] = "0";
		maindb.SendMessage("getNumPlayers", n);
		numPlayers = int.Parse(n[0]);
		IA_activa = false;
		flecha = GameObject.Find("flecha_prefrab");
		golRojo = GameObject.Find("GolRojo");
		ball = GameObject.Find("ball_prefrab");
	}

	public virtual void OnTriggerEnter(Collider otCollider) {
		if (otCollider.transform.name.StartsWith("GolAzul")) {
			scriptControlEclipse.SendMessage("mostrarMenuPausa", "GolAzul");
			UnityEngine.Object.Destroy(gameObject);
		}
		if (otCollider.transform.name.StartsWith("GolRojo")) {
			scriptControlEclipse.SendMessage("mostrarMenuPausa", "GolRojo");
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision) {
		// Every non-"Campo" contact counts as a bounce and clears fuerza, which ends any push
		// controljugador is applying.
		if (collision.transform.name != "Campo") {
			Camera.main.audio.clip = rebote;
			Camera.main.audio.Play();
			scriptcontrol.fuerza = false;
			if (collision.transform.parent != null && collision.transform.parent.transform.name == "pivotejug_R_prefrab" ) {
				// The integer Range gives 1 to 99, so 69 of the 99 values (31 to 99) stop the ball
				// dead.
				int aleatorioVel = UnityEngine.Random.Range(1, 100);
				if ((aleatorioVel > 30) && ball != null) {
					ball.rigidbody.velocity = Vector3.zero;
					ball.rigidbody.angularVelocity = Vector3.zero;
				}
			}			
		}
	}
	
	public virtual void Update() {

		// Acts only below a speed of about 0.245 (squared 0.06), so a moving ball is never
		// captured.
		if(rigidbody.velocity.sqrMagnitude < 0.06f)
		{
			if(ball == null)
				ball = GameObject.Find("ball_prefrab");
			
			if (ball.transform.parent == null) {
				int layerMask = 1 << 9;
				Collider[] hitColliders = Physics.OverlapSphere(ball.transform.position, 2 , layerMask);
				if (hitColliders.Length > 0) {		

					// Only the first layer-9 collider is checked, and the IA_activa guard makes
					// this setup run once per turn.
					if (numPlayers == 1 && hitColliders[0].transform.parent.transform.name == "pivotejug_R_prefrab" && !IA_activa) {
						IA_activa = true;
						objetoIA = hitColliders[0].transform.parent;
						// The arrow is parented to "toque" only to take its position; it is then
						// lifted to y 1 and detached.
						foreach (Transform objPosicion in objetoIA.transform.parent.transform) {
							if (objPosicion.transform.name == "toque") {
								toqueP=objPosicion;
								
								ball.transform.parent = objPosicion;
								ball.transform.position = objPosicion.transform.position;
								flecha.transform.parent = objPosicion.transform;
								flecha.gameObject.renderer.enabled = true;
								flecha.transform.position = objPosicion.transform.position;
								Vector3 posicionFlecha = flecha.transform.position;
								posicionFlecha.y = 1;
								flecha.transform.position = posicionFlecha;
								flecha.transform.parent = null;
							}
						}					

						ball.rigidbody.velocity = Vector3.zero;
						ball.rigidbody.angularVelocity = Vector3.zero;
						anguloATirar = UnityEngine.Random.Range(0, 360);
						activarTirar = false;
						activarTirarFinal = false;
						aleatoriopasar = UnityEngine.Random.Range(0,2);
						nextScale=  Time.time + 0.2f;
						nextAPuerta=0;
						// A pivot whose x is beyond 7 always shoots at goal instead of passing.
						if(objetoIA.transform.parent.transform.position.x > 7)
						aleatoriopasar=1;
						
					}
				}
			}
		}
		
		// Runs every frame of the turn: tilts the rod to z -50, keeps the ball on "toque", and
		// turns the pivot 100 degrees per second with the arrow following its yaw.
		if(IA_activa)
		{
			Vector3 rotacionIA = objetoIA.transform.localEulerAngles;
			rotacionIA.z = -50;
			objetoIA.transform.localEulerAngles = rotacionIA;
			ball.transform.parent=toqueP;
			ball.transform.position=toqueP.transform.position;
			Vector3 rotacionPivote = objetoIA.transform.parent.transform.localEulerAngles;
			rotacionPivote.y += Time.deltaTime*100;
			objetoIA.transform.parent.transform.localEulerAngles = rotacionPivote;
			Vector3 rotacionFlecha = flecha.transform.localEulerAngles;
			rotacionFlecha.y = objetoIA.transform.parent.transform.localEulerAngles.y;
			flecha.transform.localEulerAngles = rotacionFlecha;
			flecha.transform.position=toqueP.transform.position;
			Vector3 posicionFlecha = flecha.transform.position;
			posicionFlecha.y = 2;
			flecha.transform.position = posicionFlecha;

			if(Time.time>nextScale)
			{
				Vector3 escalaFlecha = flecha.transform.localScale;
				// The integer Range gives lengths 2, 3 or 4, and this length later scales the
				// shot.
				escalaFlecha.x = UnityEngine.Random.Range(2,5);
				flecha.transform.localScale = escalaFlecha;
				nextScale=  Time.time + 0.2f;
			}			
			// Arms the shot once the pivot's yaw is between 175 and 180 degrees.
			if(!activarTirar)
				if(objetoIA.transform.parent.transform.localEulerAngles.y<180)
					if(objetoIA.transform.parent.transform.localEulerAngles.y>175)
						activarTirar=true;
				
			if(activarTirar)
			{
				// With anguloATirar 90, the armed yaw of about 176 already exceeds it, so the shot
				// fires on that frame; with 300 it waits for the sweep to reach 300.
				if(!activarTirarFinal)
					if(objetoIA.transform.parent.transform.localEulerAngles.y>anguloATirar)
						activarTirarFinal=true;
				if(activarTirarFinal)
					if(aleatoriopasar==0)
					{
						int layerMask = 1 << 9;
						RaycastHit hit;
						rotacionIA = objetoIA.transform.localEulerAngles;
						rotacionIA.z = 0;
						objetoIA.transform.localEulerAngles = rotacionIA;
						// Casts a radius-1 sphere along -right on layer 9; if another rod is not
						// hit, the rod is re-tilted and the cast repeats next frame.
						if (Physics.SphereCast (objetoIA.transform.position-objetoIA.transform.right+Vector3.up, 1f, -objetoIA.transform.right, out hit, 200, layerMask)){
							if(hit.transform.parent.name == "pivotejug_R_prefrab" )
							{
								ball.transform.parent=null;
								IA_activa=false;
								activarTirar=false;
								fuerzaAPelotaEnControlJugador();
							}
							else
							{
								rotacionIA = objetoIA.transform.localEulerAngles;
								rotacionIA.z = -50;
								objetoIA.transform.localEulerAngles = rotacionIA;
							}
						}
					}
					else
					{
						int layerMask = 1 <<10;
						RaycastHit hit;
						rotacionIA = objetoIA.transform.localEulerAngles;
						rotacionIA.z = 0;
						objetoIA.transform.localEulerAngles = rotacionIA;
						// GolRojo is made non-trigger for this cast and turned back into a trigger
						// only when the cast hits it.
						golRojo.collider.isTrigger=false;
						if (Physics.SphereCast (objetoIA.transform.position-objetoIA.transform.right+Vector3.up, 1f, -objetoIA.transform.right, out hit, 200, layerMask))
						{
							if(hit.transform.name == "GolRojo" ){
								golRojo.collider.isTrigger=true;
								nextAPuerta = Time.time + UnityEngine.Random.Range(0.001f,0.002f);
								// This overwrites the random time with one in the past, so the
								// release below happens this same frame with the arrow at full
								// length 5.
								nextAPuerta = Time.time -1;
								Vector3 escalaFlecha = flecha.transform.localScale;
								escalaFlecha.x = 5;
								flecha.transform.localScale = escalaFlecha;
							}
						}
						else
						{
								rotacionIA = objetoIA.transform.localEulerAngles;
								rotacionIA.z = -50;
								objetoIA.transform.localEulerAngles = rotacionIA;
						}
					}
			}
			if(nextAPuerta !=0)
			if(Time.time>nextAPuerta)
			{
				ball.transform.parent=null;
				IA_activa=false;
				activarTirar=false;
				fuerzaAPelotaEnControlJugador();
				rotacionIA = objetoIA.transform.localEulerAngles;
				rotacionIA.z = 0;
				objetoIA.transform.localEulerAngles = rotacionIA;

				nextAPuerta =0;
			}
				
				
		}
		
	}
	

	public virtual void fuerzaAPelotaEnControlJugador() {
		// For example, an arrow length of 4 gives a force of 60 along the rod's right axis, with y
		// set to 0.1.
		scriptcontrol.direccionFuerza = objetoIA.transform.right * 15 * flecha.transform.localScale.x;
		scriptcontrol.direccionFuerza.y = 0.1f;
		scriptcontrol.fuerza = true;
		// The expression reduces to length/5, so length 4 pushes for 0.8 s and length 5 for 1 s.
		scriptcontrol.hastaFuerza=Time.time+1/(5/flecha.transform.localScale.x);
		flecha.transform.parent=null;
		flecha.gameObject.renderer.enabled=false;
		Camera.main.audio.clip = boing;
		Camera.main.audio.Play();
		
		Vector3 rotacionIA = objetoIA.transform.localEulerAngles;
		rotacionIA.z = 0;
		objetoIA.transform.localEulerAngles = rotacionIA;
		

	}
	
}
