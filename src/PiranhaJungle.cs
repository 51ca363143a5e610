/*
 * Makes a jungle piranha bob 8 units above its start height in an endless ping-pong tween while
 * swapping mouth materials every 0.2 s. A freeze bomb stops the chomping, and the end of the
 * freeze restarts it. Hurting the player clears both flags, so Update stops the tween the next
 * time the fish sits at its start height. Respawn starts the bobbing again.
 */
using UnityEngine;
using System.Collections;

public class PiranhaJungle : BaseJungleEnemy
{
	[SerializeField]
	private Material mouthClose;

	[SerializeField]
	private Material mouthOpen;

	[SerializeField]
	private Renderer piranhaRenderer;

	private bool isJumping;

	private bool stopped;

	private float m_initY;

	private bool isChomping = true;

	private void OnEnable()
	{
		FreezeBombActivator.OnPowerFreezeObjects += StopChomp;
		FreezeBombActivator.OnPowerFreezeObjectsStop += Chomp;
	}

	private void OnDisable()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= StopChomp;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= Chomp;
	}

	protected override void Start()
	{
		base.Start();
		m_initY = transform.position.y;
		StartCoroutine(Chomping());
		Init();
	}

	private void Update()
	{
		// The fish stops only when y equals the start height exactly, which halts it at the bottom
		// of a bob.
		if (!isJumping && !stopped && transform.position.y == m_initY)
		{
			iTween.Stop(gameObject);
			stopped = true;
		}
	}

	private void Init()
	{
		// isJumping keeps a second bobbing tween from being stacked on a running one.
		if (!isJumping)
		{
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + 8f, "looptype", iTween.LoopType.pingPong, "speed", 8f, "easetype", iTween.EaseType.easeOutCirc));
			isJumping = true;
		}
	}

	private IEnumerator Chomping()
	{
		isChomping = true;
		while (isChomping)
		{
			piranhaRenderer.material = mouthOpen;
			yield return new WaitForSeconds(0.2f);
			piranhaRenderer.material = mouthClose;
			yield return new WaitForSeconds(0.2f);
		}
	}

	private void StopChomp(float duration)
	{
		isChomping = false;
	}

	private void Chomp()
	{
		StartCoroutine(Chomping());
	}

	protected override void OnHurtPlayer(BasePlayerCharacter player)
	{
		base.OnHurtPlayer(player);
		stopped = false;
		isJumping = false;
	}

	protected override void OnRespawn(Vector3 position)
	{
		base.OnRespawn(position);
		Init();
	}
}
