/*
 * Dents car meshes on impact and can undo the dents. Awake records each listed mesh in parts, with
 * its vertices at that moment in originalVertices at the same index. Start applies the saved
 * CarDamage setting, and SetNoDamageParts writes the recorded vertices back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the car's root. While damage is on, a collision dents the meshes near the contact point; turning
/// it off puts them back.
/// </summary>
public class DamageParts : MonoBehaviour {
	public MeshFilter[] damageParts;
	public float damageRadius = 1.5f;
	public float maxDamage = 0.3f;
	private List<MeshFilter> parts = new List<MeshFilter>();
	private List<Vector3[]> originalVertices = new List<Vector3[]>();
	private bool damage;

	void Awake () {
		foreach (MeshFilter part in damageParts) {
			AddDamagePart(part);
		}
	}

	void Start () {
		SetDeformation();
	}

	public void SetDeformation () {
		// Only a stored 1 turns damage on; a missing key reads as 0.
		if (PlayerPrefs.GetInt("CarDamage", 0) == 1) {
			SetDamageParts();
		} else {
			SetNoDamageParts();
		}
	}

	public void SetDamageParts () {
		damage = true;
	}

	public void SetNoDamageParts () {
		damage = false;
		for (int i = 0; i < parts.Count; i++) {
			parts[i].mesh.vertices = originalVertices[i];
		}
	}

	public void AddDamagePart (MeshFilter part) {
		parts.Add(part);
		originalVertices.Add(part.mesh.vertices);
	}

	void OnCollisionEnter (Collision collision) {
		if (!damage) {
			return;
		}
		Vector3 point = collision.contacts[0].point;
		foreach (MeshFilter part in parts) {
			Vector3 localPoint = part.transform.InverseTransformPoint(point);
			// The push is 0.02 of the relative velocity and is capped at maxDamage: a speed of 10
			// gives 0.2, while 20 would give 0.4 and is cut to 0.3.
			Vector3 push = part.transform.InverseTransformDirection(collision.relativeVelocity) * 0.02f;
			if (push.magnitude > maxDamage) {
				push = push.normalized * maxDamage;
			}
			Vector3[] vertices = part.mesh.vertices;
			for (int i = 0; i < vertices.Length; i++) {
				float dist = Vector3.Distance(vertices[i], localPoint);
				if (dist < damageRadius) {
					// Vertices nearer the contact move more; with radius 1.5, a vertex 0.75 away
					// moves by half the push.
					vertices[i] += push * (1 - dist / damageRadius);
				}
			}
			part.mesh.vertices = vertices;
		}
	}
}
