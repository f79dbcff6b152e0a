/*
 * Collects each child particle system at Awake, left active but stopped and cleared.
 * PlayRandomEffect stops the previous effect, then plays one picked at random, so the same effect
 * can be picked twice.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class InviromentControl : MonoBehaviour
{
    public List<GameObject> Effects;
    GameObject _curEffect;
    private void Awake()
    {
        foreach (Transform t in transform)
        {
            t.gameObject.SetActive(true);
            Effects.Add(t.gameObject);
            t.GetComponent<ParticleSystem>().Stop();
            t.GetComponent<ParticleSystem>().Clear();
        }
    }
    public void PlayRandomEffect()
    {
        if (_curEffect != null)
        {
            _curEffect.GetComponent<ParticleSystem>().Stop();
        }
        _curEffect = Effects[Random.Range(0, Effects.Count)];
        _curEffect.GetComponent<ParticleSystem>().Play();
    }

}
