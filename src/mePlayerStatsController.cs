//######################################################
//PlayerStatsController.cs
//Created - 15/04/2015
//######################################################
using UnityEngine;

/// <summary>
/// Declares no members, so attaching it adds no behaviour.
/// </summary>
public class mePlayerStatsController : MonoBehaviour {

}
