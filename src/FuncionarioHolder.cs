using System;
using UnityEngine;

public class FuncionarioHolder : MonoBehaviour
{
	private void Awake()
	{
		this._animator = base.GetComponent<Animator>();
	}

	private void Update()
	{
		// Counts down in scaled game time, so a TimeScale of zero freezes pose changes.
		this._randomTimer -= Time.deltaTime * GameController.TimeScale;
		if (this._randomTimer >= 0f)
		{
			return;
		}
		this._randomTimer = 5f;
		// The integer overload excludes the upper bound, so this gives 1 to 3.
		int pose = UnityEngine.Random.Range(1, 4);
		// A repeated pose is bumped to the next one, so rolling 3 twice gives 1.
		if (pose == this._state)
		{
			pose++;
			if (pose > 3)
			{
				pose = 1;
			}
		}
		this._state = pose;
		this._animator.SetInteger("State", this._state);
	}

	public int Id;

	private Animator _animator;

	private int _state;

	private float _randomTimer;
}
