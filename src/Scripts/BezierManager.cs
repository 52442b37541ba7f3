using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class BezierManager : MonoBehaviour {

	// path[0] holds the curve's points; each next row holds one point less, worked out for the moment's time
	public void MoveObject(Transform target, Vector3[][] path, float time, UnityAction onComplete)
	{
		StartCoroutine(Move(target, path, time, onComplete));
	}

	IEnumerator Move(Transform target, Vector3[][] path, float time, UnityAction onComplete)
	{
		float t = 0f;

		while (t < 1f) {
			t += Time.deltaTime / time;
			target.localPosition = GetPoint(path, t < 1f ? t : 1f);
			yield return null;
		}

		if (onComplete != null) {
			onComplete();
		}
	}

	Vector3 GetPoint(Vector3[][] path, float t)
	{
		for (int i = 1; i < path.Length; i++) {
			for (int j = 0; j < path[i].Length; j++) {
				path[i][j] = path[i - 1][j] + (path[i - 1][j + 1] - path[i - 1][j]) * t;
			}
		}

		return path[path.Length - 1][0];
	}
}
