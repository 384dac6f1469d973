/*
 * Turns a left click or tap on the "Level" layer into a one-off explosion impulse that pushes
 * nearby "Box"-tagged rigidbodies. Update records the hit point and sets a flag. The next
 * FixedUpdate applies the force and clears the flag, so the push happens in the physics step.
 */
using UnityEngine;
namespace RollingBall{
    public class Touch : MonoBehaviour
    {
        [SerializeField] float force;
        [SerializeField] float radius;
    	[SerializeField] float upwardsModifier;

    	Vector3 positionExplosion;

        bool canExplosion;
                
        void Update(){
            if (Input.GetMouseButtonDown(0)){
                
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    
                // The mask keeps only colliders on the "Level" layer, and hits farther than 200
                // units are ignored. A second click before the next physics step overwrites the
                // earlier point.
                if (Physics.Raycast(ray, out RaycastHit hit, 200, 1 << LayerMask.NameToLayer("Level"))){
                    positionExplosion = hit.point;
                    canExplosion = true;
                }

                
            }
        }

        void FixedUpdate(){
            if (canExplosion){
                Detonate(force, radius, upwardsModifier, positionExplosion);
            }
        }

        void Detonate(float force, float radius, float upwardsModifier, Vector3 positionExplosion){      
            Collider[] hitColliders = Physics.OverlapSphere(positionExplosion, radius);

            foreach (var hit in hitColliders){
                // Only colliders tagged "Box" are pushed, and each one is expected to carry a
                // Rigidbody.
                if (hit.tag != "Box"){
                    continue;
                }
                hit.GetComponent<Rigidbody>().AddExplosionForce(force, positionExplosion, radius, upwardsModifier, ForceMode.Impulse);
            }
            // Clearing the flag makes each click give a single impulse rather than one per physics
            // step.
            canExplosion = false;            
        }
    }
}
