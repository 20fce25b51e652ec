using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;

namespace CYLATRO.WMS.Mobile.Contracts.Keys;

/// <summary>
/// EventKey der Workflows (kWorkflowEvent)
/// baut den Key aus EventId und TriggerId
/// </summary>
[Serializable]
[DataContract( Name = nameof( WorkflowEventKey ) )]
public class WorkflowEventKey : IdentityKeyBase<WorkflowEventKey>
{
	#region constructor

	/// <summary>
	/// Erzeugt einen leeren Event-Key (WorkflowEventId = 0, WorkflowTriggerId = 0)
	/// </summary>
	public WorkflowEventKey()
		: this( 0, 0 )
	{}


	/// <summary>
	/// Erzeugt einen WorkflowEvent-Key anhand des Events sowie des zugeh Triggers
	/// </summary>
	/// <param name="workflowEventId"></param>
	/// <param name="workflowTriggerId"></param>
	public WorkflowEventKey( int workflowEventId, int workflowTriggerId )
	{
		// The key is new as soon as either id is zero.
		WorkflowEventId = workflowEventId;
		WorkflowTriggerId = workflowTriggerId;
	}

	#endregion


	#region properties

	/// <summary>
	/// KEvent des Filters: kWorkflowTrigger
	/// </summary>
	[Key]
	[DataMember( Name = nameof( WorkflowTriggerId ) )]
	public int WorkflowTriggerId { get; protected set; }


	/// <summary>
	/// KEvent des Filters: kWorkflowEvent
	/// </summary>
	[Key]
	[DataMember( Name = nameof( WorkflowEventId ) )]
	public int WorkflowEventId { get; protected set; }

	#endregion


	#region methods


	/// <inheritdoc />
	public override bool Equals( object obj )
	{
		if ( obj == null )
		{
			return false;
		}

		if ( ReferenceEquals( this, obj ) )
		{
			return true;
		}

		// Exact type match keeps Equals symmetric across subclasses.
		return obj.GetType() == GetType() && Equals( ( WorkflowEventKey )obj );
	}


	/// <inheritdoc />
	public override int GetHashCode()
	{
		// The event id is weighted by 397 before the XOR with the trigger id. For example, with
		// event 3 and trigger 1 this gives 1191 ^ 1 = 1190.
		return WorkflowEventId * 397 ^ WorkflowTriggerId;
	}


	/// <inheritdoc />
	public override bool IsNew()
	{
		// A single zero part already marks the key as new.
		return WorkflowEventId == 0 || WorkflowTriggerId == 0;
	}


	/// <inheritdoc />
	public override bool Equals( WorkflowEventKey other )
	{
		if ( other is null )
		{
			return false;
		}

		if ( ReferenceEquals( this, other ) )
		{
			return true;
		}

		// Both ids must match. Keys that count as new are only equal to themselves.
		return !IsNew() && WorkflowEventId == other.WorkflowEventId && WorkflowTriggerId == other.WorkflowTriggerId;
	}

	#endregion
}
