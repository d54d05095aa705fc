using UnityEngine;
using UnityEngine.SceneManagement;

namespace TypoStory
{
	/// <summary>
	/// A appliquer tout en haut de chaque composant
	/// Supprime la distinction entre "éditeur" et "mode jeu" et envoi un "ordre de départ de scene" également en cas d'éditeur
	/// Use Case : permet de ranger un composant dans un seul GameObject et avoir les informations de depart tout en haut de la scene courante
	/// </summary>
	[AddComponentMenu("TypoStory/SceneBehaviour")]
	public abstract class SceneBehaviour : MonoBehaviour
	{
		public Scene Scene
		{
			get {return gameObject.scene;}
		}

		/// <summary>
		/// Permet de savoir si la scéne n'a jamais démarré avant
		/// </summary>
		public bool FirstSceneStart
		{
			get {return firstSceneStart;}
		}
		bool firstSceneStart = true;

		/// <summary>
		/// Permet de savoir si la scéne a déjà démarré au moins à une reprise
		/// </summary>
		public bool HaveSceneStartAtLeastOnce
		{
			get {return haveSceneStartAtLeastOnce;}
		}

		bool awaken = false;
		bool started = false;
		bool sceneStartedWhenInactive = false;
		bool haveSceneStartAtLeastOnce = false;

		/// <summary>
		/// Permet de savoir qu'un "Start" a déjà eu lieu
		/// </summary>
		public bool Started
		{
			get {return started;}
		}

		/// <summary>
		/// Permet de savoir qu'un "Awake" a déjà eu lieu sur ce composant
		/// </summary>
		public bool Awaken
		{
			get {return awaken;}
		}

		/// <summary>
		/// Donne le sceneController du jeu
		/// </summary>
		public SceneController SceneController
		{
			get {return SceneController.Instance;}
		}

		/// <summary>
		/// Methode appelé par le SceneController lorsque le nouveau chapitre démarre
		/// </summary>
		public void NotifyStartScene()
		{
			StartScene();
		}

		/// <summary>
		/// Force awake is necessaire pour les objet instancier à la volées -  sinon, l'objet n'est pas enregistré par "SceneController" et ne reçoit donc pas les notifications "onLoadComplete"
		/// </summary>
		public void ForceAwake()
		{
			Awake();
		}

		/// <summary>
		/// Force start is necessaire pour les objet instancier à la volées
		/// </summary>
		public void ForceStart()
		{
			Start();
		}

		#region Abstracts / Virutal

		/// <summary>
		/// Appelé lorsqu'une scene démarre (onLoadCompleted)
		/// </summary>
		protected virtual void OnStartScene() {}

		/// <summary>
		/// Notifie le "Awake"
		/// </summary>
		protected virtual void OnAwake() {}

		/// <summary>
		/// Notifie le "Awake End"
		/// </summary>
		protected virtual void OnAwakeEnd() {}

		/// <summary>
		/// Notifie le "Start"
		/// </summary>
		protected virtual void OnStart() {}

		/// <summary>
		/// Notifie le "Start End"
		/// </summary>
		protected virtual void OnStartEnd() {}

		#endregion


		#region Awake / OnDestroy, Start / OnDestroy

		/// <summary>
		/// Registration with SceneController happens only in play mode. If the scene already
		/// started, the missed start is replayed.
		/// </summary>
		private void Awake()
		{
			if(awaken)
				return;

			if(Application.isPlaying)
				this.SceneController.Register(this);

			OnAwake();
			awaken = true;
			LateSceneStartIfNeeded();
		}

		private void Start()
		{
			if(started)
				return;

			started = true;
			OnStart();
		}

		/// <summary>
		/// Teardown runs in the reverse order of setup: the start side first, then the awake side.
		/// </summary>
		private void OnDestroy()
		{
			if(started)
			{
				OnStartEnd();
				started = false;
			}

			if(awaken)
			{
				if(this.SceneController != null)
					this.SceneController.Unregister(this);

				OnAwakeEnd();
				awaken = false;
			}

		}
		#endregion

		private void OnEnable()
		{
			// On à pas appeler StartScene sur cet objet lors de l'appel à "SceneStart" vu qu'il était désactivé
			// On applique le comportement manqué comme normalement ca n'a pas reçu l'info de changement de scene
			if(sceneStartedWhenInactive)
				LateSceneStartIfNeeded();
		}

		/// <summary>
		/// Methode appelé par le SceneBrain lors du lancement d'un chapitre
		/// </summary>
		private void StartScene()
		{
			// After one real start, later scene starts run even while the object is inactive, so
			// resets still apply to hidden objects.
			if(this.isActiveAndEnabled || haveSceneStartAtLeastOnce)
			{
				OnStartScene();
				firstSceneStart = false;
				haveSceneStartAtLeastOnce = true;
				sceneStartedWhenInactive = false;
			}
			// On à pas appeler StartScene sur cet objet vu qu'il est désactivé - On ignore l'appel et on attend une activation
			else
			{
				sceneStartedWhenInactive = true;
			}
		}

		/// <summary>
		/// Appeler OnSceneStart si besoin
		/// Est appelé si un script n'est pas activé lors du démarrage d'une scene, il ne reçoit donc pas l'action "onSceneStart".
		/// Garde en mémoire du démarrage de la scene cependant, donc on applique le comportement manqué.
		/// </summary>
		private void LateSceneStartIfNeeded()
		{
			// Replays the start only when the controller reports the scene as started for this
			// behaviour.
			if(Application.isPlaying && this.SceneController != null && this.SceneController.SceneStarted(this))
				StartScene();
		}
	}
}
