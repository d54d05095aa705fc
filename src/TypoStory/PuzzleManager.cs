using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

namespace TypoStory
{
	/// <summary>
	/// Gère tous les phénomène d'intéraction avec le puzzle (le plus souvent du clique en continu)
	/// Par exemple, un clique sur un objet voit le déclenchement de la méthode "beginClick" de l'objet cliqué.
	/// </summary>
	public class PuzzleManager : MonoBehaviour 
	{
		public AScreenInteractiveArea screenEvent;
		public Camera mainCamera;
		
		public  Action onLetterClicked; // Mis en place dans le systeme de tutoriel
		
		/// <summary>
		/// Orders hits by the area of their collider, so that sorting puts the smallest collider
		/// first.
		/// </summary>
		public class ComparableHit : IComparable
		{
			private float area = 0;
			public RaycastHit2D raycastHit;

	        /// <summary>
	        /// Défini un rayon de contact de manière à le comparer avec d'autres via la méthode CompareTo()
	        /// </summary>
	        /// <param name="raycastHit"></param>
	        public ComparableHit(RaycastHit2D raycastHit)
			{
				this.raycastHit = raycastHit;
				this.area = Letter.GetArea(raycastHit.collider);
	        }

			public int CompareTo(System.Object objectB)
			{
				ComparableHit a = this;
				ComparableHit b = objectB as ComparableHit;

				// Identical references are equal. A null sorts after any real hit.
				if(a == b)
					return 0;

				if(a == null)
					return 1;

				if(b == null)
					return -1;

				return a.area.CompareTo(b.area);
			}
		}

		/// <summary>
		/// Donne une instance du puzzle manager plus facilement qu'un "FindGameObject"
		/// </summary>
		public static PuzzleManager Instance {get; private set;}

		private List<Letter> lettersOnScene; // Une liste où l'on ajoute les lettres afin de gérer les interactions lettres-lettres

		private List<AObjectThanCanReceiveClickNotification> objectsCatched = new List<AObjectThanCanReceiveClickNotification>(); // La liste des composants au contact lors d'un clique. Référencés afin de les dé-référencés (limité les appels aux GetInterface aux objet concernés).

		void Awake () 
		{
			// Si la camera n'est pas renseignée, on prend la camera principale comme référence
			if(mainCamera == null)
				mainCamera = Camera.main;
		}
		
		public void Start()
		{
			// Remonte les notification des évenements de l'écran
			screenEvent.onDown += OnDown;
			screenEvent.onUp += OnUp;
		}

		// Enregistrement de manière statique
		void OnEnable()
		{
			Instance = this;
		}

		/// <summary>
		/// Dispatches a press to every clickable component under the pointer, smallest collider
		/// first, until one of them blocks the ray.
		/// </summary>
		void OnDown()
		{
			List<ComparableHit> sorted = new List<ComparableHit>();

			// GetRayIntersectionAll returns hits on 2D colliders along the camera ray through the
			// touch point. An empty result means nothing is notified.
			foreach(var raycastHit in Physics2D.GetRayIntersectionAll(mainCamera.ScreenPointToRay(screenEvent.TouchClickLocation)))
				sorted.Add(new ComparableHit(raycastHit));

			sorted.Sort();

			GameObject previous = null;

			for(int i  = 0 ; i < sorted.Count; i++)
			{
				bool block = false;
				RaycastHit2D raycastHit = sorted[i].raycastHit;
				AObjectThanCanReceiveClickNotification[] objects = raycastHit.transform.gameObject.GetComponents<AObjectThanCanReceiveClickNotification>();

				// A repeat of the object just handled stops the whole loop, not only that one hit.
				if(raycastHit.transform.gameObject == previous) // Si pour une raison X, la meme collision revient à nouveau, on sort
					break;
				else
					previous = raycastHit.transform.gameObject;

				foreach (var o in objects) // Dans le lot des composants recherchés, chacun reçoit le clique de souris
				{
					objectsCatched.Add(o); // Sauvegarde du composant afin de le dé-référencé au clik souris up

					o.beginClick(raycastHit.point); // Notification de begin clic

	                if (o.BlockRayOnceClicked) // L'objet désire t'il bloquer la suite du raycast ?
	                    block = true;
				}

				// Blocking applies after every component of the current object has had beginClick,
				// so siblings on the same object are still notified.
				if (block) // On sort si collision bloquante
					break;
	        }
	    }

		/// <summary>
		/// Release goes to every object touched on press, even if the pointer has moved off it.
		/// </summary>
		void OnUp()
		{
			foreach(var click in objectsCatched)
			{
				// Each component that got beginClick gets endClick once.
				if(click != null)
					click.endClick();
			}
			
			// Clearing here keeps a later release from re-notifying objects from an earlier press.
			objectsCatched.Clear(); // On supprime les références tenues
		}


	}
}
