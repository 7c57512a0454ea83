/*
 * Each modal exposes Parent, Restart and Menu objects; the pause modal adds Resume, the win modal
 * adds Next, and the fail modal adds nothing.
 */
using UnityEngine;

public interface IModalWindow
{
	GameObject Parent{get;}
	GameObject Restart{get;}
	GameObject Menu{get;}
}

public interface IModalPause : IModalWindow
{
	GameObject Resume{get;}
}

public interface IModalFail : IModalWindow
{
}

public interface IModalWin : IModalWindow
{
	GameObject Next{get;}
}
