/*
 * While CanGoToNextMilestone is set, moves this object in world space toward HitosPatronMovimiento
 * at a fixed speed. On arrival it clears the flag and enables each component on the target whose
 * type name contains "Patron". If none is found, the flag is set again, so the object keeps moving
 * toward the target.
 */
using System;
using UnityEngine;

public class MueveIdoloNew : MonoBehaviour
{
	public GameObject HitosPatronMovimiento;

	public float VelocidadesPatronMovimiento;

	private Transform thisTransform;

	private Rigidbody thisRigidbody;

	private int HitoSiguiente;

	private bool canGoToNextMilestone;

	public bool CanGoToNextMilestone
	{
		get
		{
			return this.canGoToNextMilestone;
		}
		set
		{
			this.canGoToNextMilestone = value;
		}
	}

	private void Awake()
	{
		this.thisTransform = base.transform;
	}

	private bool IrHaciaHito(Vector3 PosicionHito, float Velocidad)
	{

		Vector3 vector = PosicionHito - this.thisTransform.position;
		// Each axis is tested on its own, so arrival means inside a 0.2 box around the target.
		// Each step moves Velocidad × deltaTime along the normalized direction.
		if (Math.Abs(vector.x) > 0.2f || Math.Abs(vector.y) > 0.2f || Math.Abs(vector.z) > 0.2f)
		{
			vector.Normalize();
			vector *= Velocidad;
			this.thisTransform.Translate(vector * Time.deltaTime, Space.World);
			return false;
		}
		return true;
	}

	private void Update()
    {
		if (this.CanGoToNextMilestone) { 
			try { 
				if (this.IrHaciaHito(this.HitosPatronMovimiento.transform.position, this.VelocidadesPatronMovimiento))
				{
					this.CanGoToNextMilestone = false;
					bool patronActivado = false;
					foreach (MonoBehaviour monoBehaviour in this.HitosPatronMovimiento.GetComponents<MonoBehaviour>())
					{
						if (monoBehaviour.GetType().Name.Contains("Patron"))
						{
							patronActivado = true;
							monoBehaviour.enabled = true;
						}
					}
					if (!patronActivado)
					{
						this.CanGoToNextMilestone = true;
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}
