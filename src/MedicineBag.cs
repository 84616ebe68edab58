/*
 * Holds a bag's drop points, which are the children of target sorted by name, plus a Count and a
 * Type that Reset sets to zero. Init must run before Points is read, or Points returns null.
 */
using System.Linq;
using System;
using UnityEngine;
using System.Collections.Generic;

public class MedicineBag : MonoBehaviour {

	[SerializeField]
	Transform target;

	List<Transform> points;

	public void Init() {

		points = target.Cast<Transform>().OrderBy(t => t.name).ToList();

	}

	public int Count { get; set; }
	public int Type { get; set; }

	public List<Transform> Points { get { return points; } }

	public void Reset() {
		Count = 0;
		Type = 0;
	}

}
