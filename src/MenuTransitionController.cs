/*
 * Keeps a stack of menu panels: the top one sits at the active position and the others wait at the
 * holding position, moved with position tweens. BringIn slides the current top out and the new
 * panel in. Back reverses that and raises OnStackClearDelegate once the stack is empty.
 * BringInImmediate makes the same stack change without tweening. One static instance is exposed to
 * buttons and menus, and an optional one-shot callback runs when the next transition tween
 * finishes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MenuTransitionController : MonoBehaviour 
{
	[SerializeField] private GameObject m_initialPanel;
	[SerializeField] private float m_tweenDuration = 0.25f;
	
	[SerializeField] private Vector3 m_panelHoldingPosition;
	[SerializeField] private Vector3 m_panelActivePosition;

    private Stack<GameObject> m_panelStack;
    /// <summary>
    /// Cleared after it runs, so it fires only for the first tween to finish after it was set;
    /// BringIn and Back each start up to two tweens.
    /// </summary>
    private Action m_onTransitionDoneTemp;
	
	private static MenuTransitionController m_instance;
	public static MenuTransitionController Instance {get{return m_instance;}}
	
	public static System.Action OnStackClearDelegate;
	
	public Vector3 PanelHoldingPosition{get{return m_panelHoldingPosition;}}
	
	private void Awake()
	{
		// A second instance only logs this error; it still replaces the static reference.
		if (m_instance != null)
        {
			Debug.LogError("MenuTransitionController is meant to be a singleton in the scene.");
        }
		
        m_instance = this;

        m_panelStack = new Stack<GameObject>();
        // The initial panel is the bottom of the stack, so Back on it empties the stack and fires
        // OnStackClearDelegate.
        if (m_initialPanel != null)
        {
			m_panelStack.Push(m_initialPanel);
	    }
	}
	
	private void OnDestroy()
	{
		// Clears every subscriber of the static event, not only those belonging to this object.
		OnStackClearDelegate = null;
		m_onTransitionDoneTemp = null;
		
		m_instance = null;
	}
    
	public void SetTempTransitionDoneDelegate(Action doneDelegate)
	{
		m_onTransitionDoneTemp = doneDelegate;
	}
	
    public void BringIn(GameObject panel)
    {
        if (m_panelStack.Count > 0)
        {
            GameObject panelTop = m_panelStack.Peek();
            Transition(panelTop, m_panelActivePosition, m_panelHoldingPosition);
        }
		
        Transition(panel, m_panelHoldingPosition, m_panelActivePosition);
        m_panelStack.Push(panel);
    }
	
	/// <summary>
	/// Makes the same stack change as BringIn, but sets the positions at once, so no tween runs and
	/// the one-shot callback is not triggered.
	/// </summary>
	public void BringInImmediate(GameObject panel)
	{
		if(m_panelStack.Count > 0)
		{
			GameObject panelTop = m_panelStack.Peek();
			panelTop.transform.localPosition = m_panelHoldingPosition;
		}
		
		panel.transform.localPosition = m_panelActivePosition;
		
		m_panelStack.Push(panel);
	}

    /// <summary>
    /// On an empty stack this does nothing.
    /// </summary>
    public void Back()
    {
        if (m_panelStack.Count > 0)
        {
            GameObject panelTop = m_panelStack.Pop();
			
            Transition(panelTop, m_panelActivePosition, m_panelHoldingPosition);
			
			if (m_panelStack.Count > 0)
			{
	            panelTop = m_panelStack.Peek();
	            Transition(panelTop, m_panelHoldingPosition, m_panelActivePosition);
			}
			else if(OnStackClearDelegate != null)
			{
				OnStackClearDelegate();
			}
        }
    }

    /// <summary>
    /// Each Back call starts its own tweens; OnStackClearDelegate fires only on the last pop.
    /// </summary>
    public void DismissAll()
    {
        while (m_panelStack.Count > 0)
        {
            Back();
        }
    }

    private void Transition(GameObject panel, Vector3 fro, Vector3 to)
    {
		TweenPosition tween = UITweener.Begin<TweenPosition>(panel, m_tweenDuration);
		tween.from = fro;
        tween.to = to;
        tween.onFinished += OnTransitionDone;
        tween.Play(true);
    }

    private void OnTransitionDone(UITweener tween)
    {
        // Removes the handler that Transition added once that tween completes.
        tween.onFinished -= OnTransitionDone;

        if (m_onTransitionDoneTemp != null)
        {
            m_onTransitionDoneTemp();
            m_onTransitionDoneTemp = null;
        }

    }
}
