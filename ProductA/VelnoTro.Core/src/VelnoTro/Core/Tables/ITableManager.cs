/*
 * Table status codes and the contract each table exposes for its status, computation state,
 * feasibility, selection, properties and timing.
 */
using System;

namespace VelnoTro.Core.Tables
{
	public enum TableStatus
	{
		Unknown = 0, Current = 1, OK = 2, Noobs = 3, InvIf = 4, Ignored = 5, Bug = 9,
		// The names the tables controller and the tree decorator use.
		TabStatusUnknown = Unknown, TabStatusCurrent = Current, TabStatusSuccess = OK, TabStatusFailed = 10, TabStatusSkipped = 11,
		/// <summary>
		/// Codes 6 to 8 are unused and 10 to 15 have no short alias; each alias shares its target's
		/// value, so TabStatusSuccess == OK.
		/// </summary>
		TabStatusError_When_Computing = 12, TabStatusInvalid_Computing_Control_String = 13, Impossible = 14, SquareProblem = 15
	}

	public interface IVelnotroTable
	{
		TableStatus Status { get; set; }
		bool TableComputed { get; }
		bool Feasible { get; set; }
		bool Selected { get; }
		bool HasCondition { get; }
		VelnotroTableProperties TableProperties { get; set; }
		double ComputationsDuration { get; }

		void SetSelectedStatus(bool value);

        System.DateTime TimeComputationsStarted { get; set; }
        System.DateTime TimeComputationsFinished { get; set; }
    }
}
