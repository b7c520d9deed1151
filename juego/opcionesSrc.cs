/*
 * Draws an options screen with OnGUI: two language buttons, a sound volume slider and a slider for
 * the number of balls. Each change is written to the cfg table through mainBBDD.db and copied into
 * the matching MainBBDD field. Start finds the shared MainBBDD and loads the translated labels and
 * current values through cargaValoresOpciones. It also fixes every rectangle from the screen size
 * at that moment. On first start, or when mostrarBoton is set, a confirm button hides the screen
 * and shows MenuIntro; otherwise an exit button loads the Intro scene.
 */
using UnityEngine;
using System.Collections;
using System;

public class opcionesSrc : MonoBehaviour {


	public GUISkin customSkin;  // aquí seleccionamos el skin
	public bool mostrarBoton;

	MainBBDD mainBBDD;
	public bool mostrarGUI;
	public Texture fondo;

	string eligeIdioma;
	string valorIdiomaES;
	string valorIdiomaEN;
	string txSalir;
	string valorBoton;
	Rect titulo, rIdioma, rIdioma1;
	string titSonido;
		Rect rTitSonido, rSonido;
		float sliderSonido, sliderSonidoOld;

		float sliderBolas, sliderBolasOld;
		Rect rbtConfirmar,rbtSalir,fullScreen;
		string txBolas;
		Rect rTitBolas, rBolas, rBolasInt;
		int sliderBolasInt;


	// Use this for initialization
	void Start () {

		// Start needs a scene object named BBDD_Prefrabs that has a MainBBDD component; every
		// later call goes through this reference.
		mainBBDD=GameObject.Find("BBDD_Prefrabs").GetComponent<MainBBDD>();
		mostrarGUI=false;
		cargaValoresOpciones();
		// The screen opens by itself only when MainBBDD marks a first start.
		if (mainBBDD.mostrarOpcionesPrimerArranque){
			mostrarGUI=true;
		}

		fullScreen=new Rect(0,0,Screen.width,Screen.height);
		titulo=new Rect(Screen.width/4,70,Screen.width/2-20,20);
		rIdioma=new Rect(Screen.width/4,100,Screen.width/4,30);
		rIdioma1=new Rect(Screen.width/4+Screen.width/4+10,100,Screen.width/4-20,30);
		rTitSonido=new Rect(Screen.width/4,135,Screen.width/4,30);
		rSonido=new Rect(Screen.width/4,165,Screen.width/4,30);

		rTitBolas=new Rect(Screen.width/4,205,Screen.width/4,30);
		rBolas=new Rect(Screen.width/4,240,Screen.width/4,30);
		rBolasInt=new Rect(Screen.width/4+Screen.width/4,240,Screen.width/4,30);

		rbtConfirmar=new Rect(Screen.width/2-20,Screen.height/2+Screen.height/4,Screen.width/4-20,40);
		// This uses the same position as rbtConfirmar, but OnGUI draws only one of the two
		// buttons.
		rbtSalir=new Rect(Screen.width/2-20,Screen.height/2+Screen.height/4,Screen.width/3-20,40);
	}
	
		/// <summary>
		/// Runs seven lookups in the textos table for the current language. A label is replaced
		/// only when a row comes back, so a missing text keeps its previous value, or null at first
		/// load.
		/// </summary>
		void cargaValoresOpciones(){
					// Doubles each single quote so the language code stays inside the quoted SQL
					// literal.
					string idiomaSql=(""+mainBBDD.idioma).Replace("'","''");
					ArrayList t=mainBBDD.db.SingleSelectWhere ("textos","texto","idioma='"+idiomaSql+"' and idtexto='opIdioma'","","");
				
					if (t.Count>0){
							eligeIdioma=((string[])t[0])[0];
				}
				
					t=mainBBDD.db.SingleSelectWhere ("textos","texto","idioma='"+idiomaSql+"' and idtexto='vlIdiomaES'","","");
				
				if (t.Count>0){
						valorIdiomaES=((string[])t[0])[0];
				}
				
						t=mainBBDD.db.SingleSelectWhere ("textos","texto","idioma='"+idiomaSql+"' and idtexto='vlIdiomaEN'","","");
				
				if (t.Count>0){
						valorIdiomaEN=((string[])t[0])[0];
				}
				t=mainBBDD.db.SingleSelectWhere ("textos","texto","idioma='"+idiomaSql+"' and idtexto='btopsalir'","","");
				
				if (t.Count>0){
						valorBoton=((string[])t[0])[0];
				}

					t=mainBBDD.db.SingleSelectWhere ("textos","texto","idioma='"+idiomaSql+"' and idtexto='opSonido'","","");
					if (t.Count>0){
						titSonido=((string[])t[0])[0];
					}
					t=mainBBDD.db.SingleSelectWhere ("textos","texto","idioma='"+idiomaSql+"' and idtexto='btsalir'","","");
					
					if (t.Count>0){
							txSalir=((string[])t[0])[0];
					}

					t=mainBBDD.db.SingleSelectWhere ("textos","texto","idioma='"+idiomaSql+"' and idtexto='txbolas'","","");
					if (t.Count>0){
						txBolas=((string[])t[0])[0];
					}


					// The Old copies let OnGUI tell a real slider move from a redraw.
					sliderSonido=mainBBDD.sonido;
					sliderSonidoOld=sliderSonido;
	
					sliderBolas=mainBBDD.bolas;
					sliderBolasOld=sliderBolas;
					// The slider stays a float while the count is floored; 5.7 shows and is stored
					// as 5.
					sliderBolasInt=Mathf.FloorToInt(sliderBolas);

			}

	void Update () {
	
	}

	void OnGUI(){
		if (mostrarGUI){
			
			GUI.skin=customSkin;   
			if (fondo!=null) GUI.DrawTexture(fullScreen, fondo);
			
			// Custom styles 0, 9 and 10 are used, so the skin needs at least eleven custom styles.
			GUI.Label(titulo,eligeIdioma, GUI.skin.customStyles[0]);
			if (GUI.Button(rIdioma,valorIdiomaES)) {
				mainBBDD.idioma="ES";
							mainBBDD.db.UpdateValues("cfg","valorcfg","ES","idcfg='idioma'");
					// Reloads the labels at once so the screen switches to the chosen language.
					cargaValoresOpciones();
			}
			if (GUI.Button(rIdioma1,valorIdiomaEN)) {
				mainBBDD.idioma="EN";
								mainBBDD.db.UpdateValues("cfg","valorcfg","EN","idcfg='idioma'");
				cargaValoresOpciones();
			}

			GUI.Label(rTitSonido,titSonido, GUI.skin.customStyles[0]);
			sliderSonido=GUI.HorizontalSlider(rSonido,sliderSonido,0.0f,1.0f, GUI.skin.customStyles[9], GUI.skin.customStyles[10]);
			// OnGUI runs several times per frame, so the database is written only when the value
			// actually changes.
			if (sliderSonido!=sliderSonidoOld){
				sliderSonidoOld=sliderSonido;
				mainBBDD.db.UpdateValues("cfg","valorcfg",""+sliderSonido,"idcfg='sound'");
				AudioListener.volume=sliderSonido;
				mainBBDD.sonido=sliderSonido;
			}
		
				GUI.Label(rTitBolas,txBolas, GUI.skin.customStyles[0]);
				// The range is 3 to 9, and the floor gives whole counts from 3 to 9; only 9.0
				// itself gives 9.
				sliderBolas=GUI.HorizontalSlider(rBolas,sliderBolas,3.0f,9.0f, GUI.skin.customStyles[9], GUI.skin.customStyles[10]);
			if (sliderBolas!=sliderBolasOld){
				sliderBolasOld=sliderBolas;
				sliderBolasInt=Mathf.FloorToInt(sliderBolas);
				mainBBDD.db.UpdateValues("cfg","valorcfg",""+sliderBolasInt,"idcfg='bolaspartido'");
				mainBBDD.bolas=sliderBolasInt;
			}
			GUI.Label(rBolasInt,">"+sliderBolasInt+"<", GUI.skin.customStyles[0]);


			// Confirm also clears the first-start flag, so later openings show the exit button
			// unless mostrarBoton is set.
			if (mainBBDD.mostrarOpcionesPrimerArranque || mostrarBoton){
				if (GUI.Button(rbtConfirmar,valorBoton)){
					mostrarGUI=false;
					mainBBDD.mostrarOpcionesPrimerArranque=false;
					// GameObject.Find returns null when no MenuIntro object exists; then m stays null
					// and only the options screen closes.
					GameObject goMenu=GameObject.Find("MenuIntro");
					MenuIntro m=(goMenu!=null) ? goMenu.GetComponent<MenuIntro>() : null;
					if (m!=null){
						m.mostrar=true;
						m.cargaValoresOpciones();
					}
				}
			}else{
				if (GUI.Button(rbtSalir,txSalir)){
					Application.LoadLevel("Intro");
				}
			}
			
		}
		
	}



}
