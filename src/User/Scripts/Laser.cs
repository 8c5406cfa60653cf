/*
 * Traces a beam from this object's position along its forward axis and builds one LineRenderer
 * object for each straight segment. The beam turns at each Mirror it hits, for at most 20
 * segments, and each recomputation first destroys the previous segments. The hit at the end of the
 * last segment sets this object's Objective flag, which LevelGoal reads. LaserButton calls
 * UpdateLaser again after it flips mirrors.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Laser : MonoBehaviour {
    // Laser Reference
    private LineRenderer laser;

    // Hit Mirror Chain Stuff
    private List<GameObject> lasers;

    private void Awake() {
        // Get component
        laser = GetComponent<LineRenderer>();

        // Use World Space
        laser.useWorldSpace = true;

        // Reset the Positions
        laser.SetPosition(0, Vector3.zero);
        laser.SetPosition(1, Vector3.zero);

        // LaserChain
        lasers = new List<GameObject>();
    }

    /// <summary>
    /// Each pass of the loop casts one ray. A mirror hit sets bouncing and moves the origin to the
    /// mirror's center, while any other hit or a miss ends the chain.
    /// </summary>
    public void UpdateLaser() {
        bool bouncing = false;
        int itr = 0;

        // Position and direction of shoot
        Vector3 shootPos = transform.position;
        Vector3 shootDir = transform.forward;

        // Delete Laser Chain
        foreach (GameObject g in lasers) {
            Destroy(g);
        }
        lasers.Clear();

        // Iterate
        do {
            // Reset
            bouncing = false;

            ++itr;

            RaycastHit hit;
            if (Physics.Raycast(shootPos, shootDir * 300, out hit)) {
                // If found a mirror, change the direction and remove the point
                Mirror mir = hit.collider.GetComponent<Mirror>();
                Vector3 startPoint = shootPos;
                Vector3 endPoint = Vector3.zero;

                // New laser
                GameObject tmpLaser = new GameObject("laser");
                // Layer 2 keeps the new segment out of later raycasts, so the next ray in the
                // chain does not stop on the beam just drawn.
                tmpLaser.layer = 2; // IgnoreRaycast Layer
                LineRenderer tmpLaserRend = tmpLaser.AddComponent<LineRenderer>();

                // Copy Our Materials
                tmpLaserRend.materials = laser.materials;
                tmpLaserRend.SetColors(Color.red, Color.red);
                tmpLaserRend.SetWidth(0.2f, 0.2f);

                // A mirror hit ends the segment at the mirror's center rather than at the contact
                // point, so the turned beam starts from the same spot however the ray struck the
                // collider.
                if (mir) {
                    endPoint = mir.gameObject.transform.position;
                }
                else {
                    endPoint = hit.point;
                }

                // Add Points
                tmpLaserRend.SetPosition(0, startPoint);
                tmpLaserRend.SetPosition(1, endPoint);

                // Add to lasers
                lasers.Add(tmpLaser);

                bool verticalLaser = false;
                // A segment whose ends differ by less than 0.05 in x counts as vertical, which
                // decides whether its collider is long in x or in y.
                if (Mathf.Abs(endPoint.x - startPoint.x) < 0.05f) verticalLaser = true;

                if (mir) {
                    bouncing = true;

                    // The new direction depends on where the mirror lies relative to this
                    // segment's start, with a 0.25 dead zone. For a start at (0,0) and a mirror at
                    // (3,0), dx is 3, so a mirror with Face true sends the beam up and one with
                    // Face false sends it down.
                    shootPos = endPoint;

                    // Flip
                    if (mir.Face) {
                        // Left to right
                        if (mir.transform.position.x - startPoint.x > 0.25f)
                            shootDir = Vector3.up;
                        // Right to Left
                        else if (mir.transform.position.x - startPoint.x < -0.25f)
                            shootDir = Vector3.down;
                        // Bottom to Top
                        else if (mir.transform.position.y - startPoint.y > 0.25f)
                            shootDir = Vector3.right;
                        // Top to Bottom
                        else
                            shootDir = Vector3.left;
                    }
                    else {
                        // Left to right
                        if (mir.transform.position.x - startPoint.x > 0.25f)
                            shootDir = Vector3.down;
                        // Right to Left
                        else if (mir.transform.position.x - startPoint.x < -0.25f)
                            shootDir = Vector3.up;
                        // Bottom to Top
                        else if (mir.transform.position.y - startPoint.y > 0.25f)
                            shootDir = Vector3.left;
                        // Top to Bottom
                        else
                            shootDir = Vector3.right;
                    }
                }

                // Take care of Test Levels
                else {
                    // Only a non-mirror hit reaches here, and the tag of what it struck sets the
                    // flag. If all 20 passes hit mirrors, the flag keeps its earlier value.
                    if (hit.collider.tag == "laserGoal") {
                        gameObject.GetComponent<Objective>().objective = true;
                        print("YAY!");
                    }
                    else {
                        gameObject.GetComponent<Objective>().objective = false;
                        print("NO!");
                    }
                }

                // Collider
                BoxCollider collider = tmpLaser.AddComponent<BoxCollider>();

                // Scale
                float distance = (endPoint - startPoint).magnitude;
                // The new GameObject sits at the world origin, so the local collider center equals
                // the world midpoint. A segment from (0,0,0) to (4,0,0) gets size (4, 0.2, 1) and
                // center (2,0,0).
                if (!verticalLaser) collider.size = new Vector3(distance, 0.2f, 1);
                else collider.size = new Vector3(0.2f, distance, 1);

                // Center
                collider.center = startPoint + ((endPoint - startPoint) / 2);
            }
            else {
                gameObject.GetComponent<Objective>().objective = false;
            }
        } while (bouncing && itr < 20);
    }

    private void Start() {
        UpdateLaser();
    }

    private void Update() { }
}
