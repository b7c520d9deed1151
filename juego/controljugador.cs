using UnityEngine;

/// <summary>
/// Drives one table-football side per touch: a drag swings and tilts a figure's pivot, release
/// shoots the ball, and "Boton" touches slide the goalkeepers.
/// </summary>
[System.Serializable]
public class controljugador : MonoBehaviour {

	public float distanciaAccionRayCast;
	public bool restaurarPosicion;
	private bool restaurarPosicion1;

	
	private Component maindb;

	private int numPlayers;
	
	public bool fuerza;
	public float hastaFuerza;
	public Vector3 direccionFuerza;	
	
	public GUISkin customSkin;
	
	private Transform objetoAInteractuar;
	
	public Transform pivote;
	
	public GameObject ball;
	
	private Touch touch;
	private int count;

	private Vector2 posicionOrig;

	private int dy;
	private int dx;
	
	private float nextTimeY;

	private float incrementoLerp;
	
	private bool tengoPelota;
	
	private object fingerPlayer;
	private object fingerPlayerRojo;

	private object fingerPortero1;
	private object fingerPortero2;
	
	private GameObject flecha;
	
	private Transform toqueP;

	private GameObject PorteroAzul;
	private GameObject PorteroRojo;
	
	public AudioClip boing;
	public AudioClip pito;

	private GameObject ControlPorteroAzul;
	private GameObject ControlPorteroRojo;
	
	private GameObject golAzul;
	
	private Component scriptControlEclipse;

	private int distancia;

	private float velPortero;

	private float posPorteroAzul;
	private float posPorteroRojo;

	private float posPorteroAzulOld;
	private float posPorteroRojoOld;

	private Rect rPosPorteroAzul;
	private Rect rPosPorteroRojo;

	public controljugador() {
		distanciaAccionRayCast = 50f;
	}

	public virtual void Start() {
	
		objetoAInteractuar = null;
		pivote = null;
		count = 0;
		restaurarPosicion = false;
		restaurarPosicion1 = false;

		//Busco la pelota y la flecha
		ball = GameObject.Find("ball_prefrab");
		flecha = GameObject.Find("flecha_prefrab");

		//Busco BBDD
		maindb = GameObject.Find("BBDD_Prefrabs").GetComponent("dbAccess");

		//Numero de players
		string[] respuesta = new string[] { "0" };
		// The receiver is expected to write the count into respuesta[0]; if nothing writes it, the
		// preset "0" is parsed.
		maindb.SendMessage("getNumPlayers", respuesta);
		numPlayers = int.Parse(respuesta[0]);

		PorteroAzul = GameObject.Find("Portero_A");
		rPosPorteroAzul = new Rect(10,Screen.height/2-Screen.height/5,Screen.width/25,Screen.height/3);
		posPorteroAzul = 0.18f;

		ControlPorteroAzul = GameObject.Find("BotonA");

		PorteroRojo = GameObject.Find("Portero_R");
		rPosPorteroRojo = new Rect(Screen.width-Screen.width/25-10,Screen.height/2-Screen.height/5,Screen.width/25,Screen.height/3);
		posPorteroRojo = 0.18f;

		ControlPorteroRojo = GameObject.Find("BotonR");

		//Fingers de los porteros a un valor no valido
		fingerPortero1 = -1;
		fingerPortero2 = -1;
		velPortero = 0;

		golAzul = null;

		//init players
		if(numPlayers == 1) {

			GameObject controlPR = GameObject.Find("ControlPR");
			// In single-player mode the red touch controls are switched off and the red keeper is
			// driven by the ball prediction below.
			controlPR.SetActiveRecursively(false);

			golAzul = GameObject.Find("GolAzul");
		}

		//Posicion inicial de la bola
		int random = Random.Range(0,2);
		// Range(0,2) returns 0 or 1, so each side kicks off about half the time.
		if(random == 0)
			ball.transform.position = GameObject.Find("nuevaBolaGolAzul").transform.position;
		else
			ball.transform.position = GameObject.Find("nuevaBolaGolRojo").transform.position;

		//Sonido del pitido
		Camera.main.audio.clip = pito;
		Camera.main.audio.Play();

		scriptControlEclipse = GameObject.Find("Main Camera").GetComponent("controlEclipse");
		scriptControlEclipse.SendMessage("ocultaPublicidad", string.Empty);
	}


	public virtual void Update() {
	
		if(ball == null)
			ball = GameObject.Find("ball_prefrab");
	
		//Touches
		Ray cameraRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		//Empiezo a chequear a ver si el toque es sobre un pivote
		Ray rayT;
		RaycastHit hitT;

		count = Input.touchCount;

		//Si hay toques
		if ( count > 0 ) {

			//Capa del rayo
			int layermask = 1 << 9;

			//Chequeo cada toque
			for(int i = 0;i < count; i++) {

				//Guardo el ultimo toque en la variable touch
				touch = Input.GetTouch(i);

				if (touch.phase == TouchPhase.Began) {

					//Cogemos de la camara el rayo generado por el toque
					rayT = Camera.main.ScreenPointToRay (touch.position);

					// Only hits on objects named "Boton..." on layer 9 claim a keeper finger. A
					// second finger is stored only when the first slot is already taken, so at
					// most two keepers are dragged at once.
					if(Physics.SphereCast(rayT, 3, out hitT, distanciaAccionRayCast, layermask) && hitT.transform.name.StartsWith("Boton")) {
				
						//Guardar el finger
						bool fingerDisponible = false;

						// Finger ids are boxed in object fields, so object.Equals compares the int
						// values. -1 marks a free slot.
						if(object.Equals(fingerPortero1, -1)) {
							fingerDisponible = true;
							fingerPortero1 = touch.fingerId;
						}

						if(!fingerDisponible && object.Equals(fingerPortero2, -1)) {
							fingerDisponible = true;
							fingerPortero2 = touch.fingerId;
						}
					}
				}
			}
		}

		if(pivote == null) {

			//Capa del rayo
			int layermask = 1 << 9;

			//Si no hay pivote para interactuar en el momento, si que puedo crear uno
			bool noTengoPivote = true;

			//Si hay toques
			if ( Input.touchCount > 0 ) {

				count = Input.touchCount;
			
				//Chequeo cada toque
				for(int i = 0;i < count && noTengoPivote; i++) {

					//Guardo el ultimo toque en la variable touch
					touch = Input.GetTouch(i);

					//Si el judador toca en pantalla
					if (touch.phase == TouchPhase.Began) {

						//Cogemos de la camara el rayo generado por el toque
						cameraRay = Camera.main.ScreenPointToRay (touch.position);

						// Pivots and buttons are excluded so that only a figure's body starts a
						// swing. The figure's parent is taken as its pivot.
						if(Physics.SphereCast(cameraRay, 3, out hit, distanciaAccionRayCast, layermask) && !hit.transform.name.StartsWith("pivote") && !hit.transform.name.StartsWith("Boton"))  {

							//Guardo el transform que no intereactua
							objetoAInteractuar = hit.transform;

							//Guardo el toque
							posicionOrig = touch.position;

							//Guardo el pivote
							pivote = objetoAInteractuar.transform.parent;
							
							//El pivote es el que tenga que ser
							if ((pivote.transform.name == "pivotejug_R_prefrab" && numPlayers == 2) || (pivote.transform.name == "pivotejug_prefrab")) {

								//En cuanto se selecciona el primer personaje de forma correcta se para el chequeo de lo touches
								noTengoPivote = false;

								//Al principio todavia no tengo la pelota
								tengoPelota = false;

								//Guardar el finger
								fingerPlayer = touch.fingerId;
							}
							else {
								pivote = null;
								objetoAInteractuar = null;
							}
						}
					}
				}
			}
		}
		
		//Chequeo cada toque
		if(!object.Equals(fingerPortero1, -1) || !object.Equals(fingerPortero2, -1)) {

			for(int t = 0; t < Input.touchCount; t++) {

				//Guardo el ultimo toque en la variable touch
				touch = Input.GetTouch(t);

				//Finger de portero 1
				if (object.Equals(fingerPortero1, touch.fingerId) && (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)) {

						string equipoPort = "AZUL";

						// The side is chosen from where the finger is now, not from which button
						// was hit, so dragging across the middle hands the finger to the other
						// keeper.
						if(touch.position.x > Screen.width / 2)
							equipoPort = "ROJO";

						// This maps screen y to keeper z as 4.5 - 7*(y-165)/134. For example,
						// y=165 gives 4.5, y=265 gives about -0.72, and values above about y=337
						// clamp to -4.5.
						float distanciaPort = touch.position.y - 165;
						float alturaPort = 134 / distanciaPort;
						float paddingPort = 7/alturaPort;
						float posicionPort = 4.5f - paddingPort;

						if(posicionPort<-4.5f)
							posicionPort = -4.5f;

						if(posicionPort>4.5f)
							posicionPort = 4.5f;

						//Recolocamos el porteron según la mano de quien lo toque
						if(equipoPort=="AZUL") {

							Vector3 posControl = ControlPorteroAzul.transform.position;
							posControl.z = posicionPort;
							ControlPorteroAzul.transform.position = posControl;
							Vector3 posPortero = PorteroAzul.transform.position;
							posPortero.z = posicionPort;
							PorteroAzul.transform.position = posPortero;
						}
						else {
							Vector3 posControl = ControlPorteroRojo.transform.position;
							posControl.z = posicionPort;
							ControlPorteroRojo.transform.position = posControl;
							Vector3 posPortero = PorteroRojo.transform.position;
							posPortero.z = posicionPort;
							PorteroRojo.transform.position = posPortero;
						}
				}

				//Finger de portero 2
				if (object.Equals(fingerPortero2, touch.fingerId) && (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)) {

						string equipoPort = "AZUL";

						if(touch.position.x > Screen.width / 2)
							equipoPort = "ROJO";

						float distanciaPort = touch.position.y - 165;
						float alturaPort = 134 / distanciaPort;
						float paddingPort = 7/alturaPort;
						float posicionPort = 4.5f - paddingPort;

						if(posicionPort<-4.5f)
							posicionPort = -4.5f;

						if(posicionPort>4.5f)
							posicionPort = 4.5f;

						//Recolocamos el porteron según la mano de quien lo toque
						if(equipoPort=="AZUL") {

							Vector3 posControl = ControlPorteroAzul.transform.position;
							posControl.z = posicionPort;
							ControlPorteroAzul.transform.position = posControl;
							Vector3 posPortero = PorteroAzul.transform.position;
							posPortero.z = posicionPort;
							PorteroAzul.transform.position = posPortero;
						}
						else {
							Vector3 posControl = ControlPorteroRojo.transform.position;
							posControl.z = posicionPort;
							ControlPorteroRojo.transform.position = posControl;
							Vector3 posPortero = PorteroRojo.transform.position;
							posPortero.z = posicionPort;
							PorteroRojo.transform.position = posPortero;
						}
				}

				//Si suelta el toque el portero en el que estaba
				if(object.Equals(fingerPortero1, touch.fingerId) && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
					fingerPortero1 = -1;

				//Si suelta el toque el portero en el que estaba
				if(object.Equals(fingerPortero2, touch.fingerId) && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
					fingerPortero2 = -1;
			}
		}

		if(pivote != null && !restaurarPosicion && !restaurarPosicion1) {

			//Tratamiento digital del movimiento
			if ((pivote.transform.name == "pivotejug_R_prefrab" && numPlayers == 2) || (pivote.transform.name == "pivotejug_prefrab")) {

				//Si hay toques
				for(int i=0; i < Input.touchCount; i++) {

					//Guardo el ultimo toque en la variable touch
					touch = Input.GetTouch(i);

					if(object.Equals(fingerPlayer, touch.fingerId) && (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)) {

						distancia = (int)Vector2.Distance(touch.position, posicionOrig);

						dy = (int)(touch.position.y - posicionOrig.y);
						dx = (int)(touch.position.x - posicionOrig.x);

						// Atan2(dx,dy) measures the drag angle from the screen's up axis. The +90
						// turns it into the yaw of the pivot's parent.
						float angulo = Mathf.Atan2(dx,dy)*Mathf.Rad2Deg;

						Vector3 rotArea = pivote.transform.parent.transform.localEulerAngles;
						rotArea.y = angulo + 90;
						pivote.transform.parent.transform.localEulerAngles = rotArea;

						//Dibujar la flecha que indica la direccion
						if(tengoPelota) {

							float yPosFlecha = pivote.transform.parent.transform.localEulerAngles.y;

							Vector3 angles3 = flecha.transform.localEulerAngles;
							angles3.y = yPosFlecha;
							flecha.transform.localEulerAngles = angles3;

							flecha.transform.position = toqueP.transform.position;

							float altPivote = 2;
							Vector3 pos3 = flecha.transform.position;
							pos3.y = altPivote;
							flecha.transform.position = pos3;

							// The arrow length is distance/10 clamped to 1..5, so a 73-pixel drag
							// gives 7, which is capped to 5. It uses the drag distance before the
							// 45 cap below.
							int escFlecha = distancia/10;
							Vector3 scale3 = flecha.transform.localScale;
							scale3.x = escFlecha;
							flecha.transform.localScale = scale3;

							if(distancia/10>5) {
								Vector3 scale4 = flecha.transform.localScale;
								scale4.x = 5f;
								flecha.transform.localScale = scale4;
							}

							if(distancia/10<1) {
								Vector3 scale5 = flecha.transform.localScale;
								scale5.x = 1f;
								flecha.transform.localScale = scale5;
							}
						}

						// The backswing tilt is capped at 45 degrees, so at most -45 goes into z.
						if(distancia>45) distancia=45;

						int valRotPivote = -distancia;

						//Actualizamos el valor del pivote en Z
						Vector3 q = pivote.transform.localEulerAngles;
						q.z = valRotPivote;
						pivote.transform.localEulerAngles = q;

						//Chequeo de colisiones
						int layermask2 = 1 << 8;	//MainChar

						// A layer-8 collider within radius 2 of the pivot counts as reaching the
						// ball. The ball is then parented to the "toque" child and the arrow is
						// placed there.
						Collider[] hitColliders = Physics.OverlapSphere(pivote.transform.position, 2, layermask2);

						if(hitColliders.Length > 0) {

							foreach(Transform getChild in pivote.transform.parent.transform) {

								if(getChild.transform.name== "toque") {

									toqueP = getChild;

									//Poner la bola al principio
									ball.transform.parent = getChild;
									ball.transform.position = getChild.transform.position;

									//Poner la flecha al principio
									flecha.transform.parent = getChild.transform;
									flecha.gameObject.renderer.enabled = true;
									flecha.transform.position = getChild.transform.position;

									Vector3 pos = flecha.transform.position;
									pos.y = 1f;
									flecha.transform.position = pos;

									// The arrow is unparented right after positioning, so it does
									// not follow the swing and is re-aimed each frame instead.
									flecha.transform.parent = null;
								}
							}

							//Poner la pelota quieta
							ball.rigidbody.velocity = Vector3.zero;
							// Zeroing the velocity first stops carried-over momentum once the ball
							// is re-enabled for the shot.
							ball.rigidbody.angularVelocity = Vector3.zero;

							//Desactivar capa y superiores
							ball.transform.gameObject.SetActiveRecursively(false);

							// The ball object is deactivated while it is held, and its children
							// with renderers are re-enabled.
							foreach(Transform hijo in ball.transform) {

								//Si es del ball_prefrab
								if(hijo.renderer){
									hijo.gameObject.SetActiveRecursively(true);
								}
							}

							tengoPelota = true;
						}
					}
					
					//Una vez se aparta el dedo del toque
					if(object.Equals(fingerPlayer, touch.fingerId) && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)) {
						// Releasing the drag finger starts the return swing. The shot itself
						// happens when the pivot comes back upright.
						restaurarPosicion = true;
						incrementoLerp = 0;
					}
				}
			}
		}

		//Chequeo de si animo al portero justo delante del triger de la posición teórica de la bola cuando va a entrar en la porteria
		if(numPlayers == 1 && golAzul != null && ((pivote != null && pivote.transform.name == "pivotejug_prefrab") || restaurarPosicion || fuerza)) {
	
			// The opponent prediction casts along the arrow, -200 times right, against the GolAzul
			// layer 10.
			int layermask = 1 << 10;	//GolAzul

			//Guarda la posición de la bola después de realizar el movimiento
			RaycastHit hitGol;

			//Dibuja un rayo mientras no se restaura la posición
			Debug.DrawRay(flecha.transform.position, -200*flecha.transform.right, Color.yellow, 2);
			
			//Posición de salida del portero
			golAzul.collider.isTrigger = false;	

			//Pongo el portero a seguir a la pelota cuando puede entrar. Quitar si voy a poner el control remote del portero
			if(Physics.SphereCast(flecha.transform.position, 1, -200*flecha.transform.right, out hitGol, 200, layermask)) {
	
				//Si cumplo un tiempo no paro el código
				if(Time.time > velPortero) {

					// Keeper moves are throttled to one step every 0.04 s, at 0.2 units per step,
					// which is about 5 units per second.
					velPortero = Time.time + 0.04f;

					if(hitGol.transform.name == "GolAzul") {

						//Posición de entrada del portero rojo
						golAzul.collider.isTrigger = true;

						//Si la posición a la que tengo que ir está por encima de la posición en la que estoy
						if((hitGol.point.z - 0.2f) > PorteroRojo.transform.position.z) {
						
							float valPosPorteroRojo = PorteroRojo.transform.position.z + 0.2f;

							Vector3 pos5 = PorteroRojo.transform.position;
							pos5.z = valPosPorteroRojo;
							PorteroRojo.transform.position = pos5;

							//Si la posición a la que voy es superior a la que tengoi que ir me paro y me quedo en el valor máximo
							if(PorteroRojo.transform.position.z > 4.5f) {

								Vector3 pos = PorteroRojo.transform.position;
								pos.z = 4.5f;
								PorteroRojo.transform.position = pos;
							}
						}
						else if ((hitGol.point.z + 0.2f) < PorteroRojo.transform.position.z) {
						
							float valPosPorteroRojo2 = PorteroRojo.transform.position.z - 0.2f;

							Vector3 pos6 = PorteroRojo.transform.position;
							pos6.z = valPosPorteroRojo2;
							PorteroRojo.transform.position = pos6;

							//Si la posición a la que voy es superior a la que tengoi que ir me paro y me quedo en el valor máximo
							if(PorteroRojo.transform.position.z < -4.5f) {

								Vector3 pos2 = PorteroRojo.transform.position;
								pos2.z = -4.5f;
								PorteroRojo.transform.position = pos2;
							}
						}
						else {

							Vector3 pos3 = PorteroRojo.transform.position;
							pos3.z = hitGol.point.z;
							PorteroRojo.transform.position = pos3;
						}
					}
				}
			}

			// Back to a trigger once the cast is done, so that a shot into GolAzul scores.
			golAzul.collider.isTrigger = true;
		}

		//Si solo quito la animación del tiro cuando se ha restaurado, lo muevo hacia atrás y lo paro
		if (restaurarPosicion) {

			//Gira el pivote
			Vector3 q2 = pivote.transform.localEulerAngles;
			// localEulerAngles.z reads back in 0..360, so a -45 tilt reads as 315. Adding 25 per
			// frame goes 315, then 340, then 5, and that last value falls in the 0..25.1 window
			// that ends the swing.
			q2.z = pivote.transform.localEulerAngles.z+25;
			pivote.transform.localEulerAngles = q2;

			//Este pivote tiene MUY poca rotación
			if(pivote.transform.localEulerAngles.z >= 0)
				if(pivote.transform.localEulerAngles.z <= 25.1f) {

					restaurarPosicion = false;

					//Lo ponemos recto
					int valRotPivote = 0;

					//Actualizamos el valor del pivote en Z
					Vector3 q = pivote.transform.localEulerAngles;
					q.z = valRotPivote;
					pivote.transform.localEulerAngles = q;

					restaurarPosicion1 = true;
					// The pivot stays claimed for 0.2 s after straightening before a new touch can
					// grab a figure.
					nextTimeY = Time.time + 0.2f;

					//La cojo si puedo
					if(tengoPelota) {

						//Quitar la bola del pivote
						ball.transform.parent = null;

						//Activar capa y superiores
						ball.transform.gameObject.SetActiveRecursively(true);

						//Añadir fuerza a la pelota
						direccionFuerza = pivote.transform.right * 15 * flecha.transform.localScale.x;
						// After the negation in FixedUpdate this becomes -0.1, a slight downward
						// push.
						direccionFuerza.y = 0.1f;
						fuerza = true;

						//Establecer cuando parar de aplicar fuerza
						hastaFuerza = Time.time + (1 / (5f/flecha.transform.localScale.x));

						//Quitar la flecha del pivote
						flecha.transform.parent = null;
						flecha.gameObject.renderer.enabled = false;

						//Sonido del golpeo
						Camera.main.audio.clip = boing;
						Camera.main.audio.Play();
					}
				}
		}

		//Lerp para mover al jugador a su posición original
		if(restaurarPosicion1) {

			// Clearing the pivot and interaction target only after the delay stops the same touch
			// from reselecting during the recoil.
			if(Time.time > nextTimeY) {

				objetoAInteractuar = null;
				pivote = null;
				restaurarPosicion1 = false;
			}
		}
	}
	
	public virtual void OnGUI() {
	}

	public virtual void FixedUpdate () {
		
		if(fuerza && ball!=null) {
			// The force is applied every physics step, so the total impulse grows with both the
			// duration and the fixed timestep rate.
			ball.rigidbody.AddForce(-direccionFuerza);
		}

		// This is checked every step, so fuerza also drops as soon as hastaFuerza is already in
		// the past.
		if(Time.time > hastaFuerza)
			fuerza = false;
	}
}
