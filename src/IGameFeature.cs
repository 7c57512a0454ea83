/*
 * Contract for a feature that is started, updated and finished, and that reports its remaining
 * time.
 */
using UnityEngine;
 
public interface IGameFeature
{
	void Start();
	void Finish();
	void Update();
	bool IsFinished {get;}
	float GetLeftTime();
}
