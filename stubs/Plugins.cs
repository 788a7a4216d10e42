// Stand-ins for two engine plug-ins that the game only names: Simple Waypoint System's splineMove
// (PrincipalMoveMent enables it; no spline is followed here) and DOTween (SpherePathaka's using alias).
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
	}
}

namespace DG.Tweening
{
	public class DOTween
	{
	}
}
