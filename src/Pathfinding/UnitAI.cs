using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

namespace Pathfinding {
	/// <summary>
	/// A* AIPath agent that moves to a point or keeps following a transform; it needs a Seeker.
	/// </summary>
	[RequireComponent(typeof (Seeker))]
	public class UnitAI : AIPath {
		
        public float sleepVelocity = 0.4F;

        public float animationSpeed = 0.2F;

        /** Effect which will be instantiated when end of path is reached.
         * \see OnTargetReached */
        public GameObject endOfPathEffect;

        protected Vector3 lastTarget;

        public bool isMoving;

        /// <summary>
        /// Empty object used as the move target, destroyed on arrival or when a new order replaces
        /// it.
        /// </summary>
        private GameObject _lastLocation;
        /// <summary>
        /// Определяет направление движения
        /// </summary>
        private Transform followTarget;
        /// <summary>
        /// Дистанция до цели
        /// </summary>
        private float distance;
        private bool _isFollowing;
        private bool _hasStopped;

        public void Start() {
            base.Start();
		}

		/** Called when the end of path is reached.
		 * Plays effects
		 */
		public override void OnTargetReached () {
		    Destroy(_lastLocation);
		    isMoving = false;
			// The effect spawns only if arrival is more than 1 unit from the last effect spot.
			if ( endOfPathEffect != null && Vector3.Distance (tr.position, lastTarget) > 1 ) {
				GameObject.Instantiate (endOfPathEffect, tr.position, tr.rotation);
				lastTarget = tr.position;
			}
		}

		public override Vector3 GetFeetPosition () {
			return tr.position;
		}

		protected void Update () {
			Vector3 trueVelocity;

			if (canMove) {
				Vector3 dir = CalculateVelocity(GetFeetPosition());
				
				//Rotate towards targetDirection (filled in by CalculateVelocity)
				RotateTowards (targetDirection);


			    // The vertical part is dropped, so movement stays on the ground plane.
			    dir.y = 0;

				// Speeds at or below sleepVelocity (0.4) are zeroed so that the unit doesn't creep
				// near its target.
				if (dir.sqrMagnitude > sleepVelocity*sleepVelocity) {
				} else {
					dir = Vector3.zero;
				}

				if (navController != null) {
				} else if (controller != null) {
					controller.SimpleMove(dir);
				} else {
					Debug.LogWarning ("No NavmeshController or CharacterController attached to GameObject");
				}
				trueVelocity = controller != null ? controller.velocity : Vector3.zero;
			} else {
			    trueVelocity = Vector3.zero;
			}

            Vector3 lookDir = tr.InverseTransformDirection(trueVelocity);
			lookDir.y = 0;
		}

		public void GoTo (Vector3 position) {
		    // Re-enables path updates if StopFollow disabled them.
		    if (_hasStopped) {
		        OnEnable();
		        _hasStopped = false;
		    }
		    // The old marker is destroyed here if OnTargetReached has not already removed it.
		    if (_lastLocation != null)
            {
                Destroy(_lastLocation);
            }
		    _lastLocation = new GameObject();
		    _lastLocation.transform.position = position;
		    target = _lastLocation.transform;
		    isMoving = true;
		}

        public void Follow(Transform followTarget, float distance)
        {
            // Re-enables path updates if StopFollow disabled them.
            if (_hasStopped)
            {
                OnEnable();
                _hasStopped = false;
            }
            this.followTarget = followTarget;
            this.distance = distance;
            // Started by name so that StopFollow can stop it by name; a second Follow call replaces
            // the loop.
            StopCoroutine("FollowRepeat");
            StartCoroutine("FollowRepeat");
        }

        private IEnumerator FollowRepeat()
        {
            while (true)
            {
                // Outside distance, re-path to the target every 0.5 s. Inside it, clear the target
                // so the unit halts, rechecking every 0.5 s.
                while (Vector3.Distance(transform.position, followTarget.position) > distance)
                {
                    target = followTarget;
                    Debug.Log("Distance: " + Vector3.Distance(transform.position, followTarget.position));
                    SearchPath();
                    yield return new WaitForSeconds(0.5f);
                }
                while (Vector3.Distance(transform.position, followTarget.position) <= distance)
                {
                    target = null;
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }

        public void StopFollow()
        {
            // OnDisable halts path updates; _hasStopped makes the next Follow or GoTo call OnEnable.
            OnDisable();
            _hasStopped = true;
            isMoving = false;
            StopCoroutine("FollowRepeat");
        }
    }
}
