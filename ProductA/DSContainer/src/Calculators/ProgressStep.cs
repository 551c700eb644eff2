/*
 * Maps a sub-task's 0–100 percent progress into the range between the previous and current step
 * values, then passes the result to a default handler. Linking a container clears its
 * ProgressHandler and subscribes OnProgress to its Progress event. Dispose calls
 * RestoreDefaultHandler, which puts the default handler back on the container. Call SetStep before
 * reporting progress. The constructors that take a step wrap that step's OnProgress, so nested
 * steps narrow ranges inside their parent's slice.
 */
using System;
using VelnoTro.Core.Utils;
using DSContainer.Core;

namespace DSContainer.Calculators
{
	public class ProgressStep: IDisposable
	{
		int _previousStep;
		int _currentStep;
		int _delta;
		bool _isStoppable;

		ProgressEventHandler _defaultHandler;
		Container _container;
		bool _stopFlag = false;

		public int CurrentStep{ get{ return _currentStep;} }

		public bool StopFlag
		{ 
			get => _stopFlag; 
			private set => _stopFlag = value; 
		}

		public bool IsStoppable{ get{ return _isStoppable;} }

		internal ProgressEventHandler DefaultHandler{ get{ return _defaultHandler;} }
		internal Container Container{ get{ return _container;} }


		public ProgressStep( ProgressEventHandler handler ) 
		{
			_container = null;
			_defaultHandler = handler;
		}

		public ProgressStep( Container container )
		{
			_defaultHandler = container.ProgressHandler;
			LinkContainer( container );
		}

		public ProgressStep( ProgressStep step )
		{
			LinkContainer( step.Container );	
			_defaultHandler = new ProgressEventHandler( step.OnProgress );
		}

		public ProgressStep( ProgressStep step, Container container )
		{
			LinkContainer( container );	
			_defaultHandler = new ProgressEventHandler( step.OnProgress );
		}

		public void LinkContainer( Container container )
		{
			_container = container;
			if( null != _container ) 
			{
				// Clears the container's handler while this step is linked, so progress reaches
				// the default handler through OnProgress.
				_container.ProgressHandler = null;
				_container.Progress += new ProgressEventHandler( OnProgress );
			}
		}

		public void SetStep( Enum step )
		{
			SetStep( step, true );
		}

		public void SetStep( Enum step, bool isStoppable )
		{
			_previousStep = _currentStep;
			_currentStep = Convert.ToInt32( step );
			// The delta is negative if the new step is lower than the previous one.
			_delta = _currentStep - _previousStep;
			_isStoppable = isStoppable;
		}

		public void SetStep( int upperPercent )
		{
			SetStep( upperPercent, true );
		}

		public void SetStep( int upperPercent, bool isStoppable )
		{
			_previousStep = _currentStep;
			_currentStep = upperPercent;
			_delta = _currentStep - _previousStep;
			_isStoppable = isStoppable;
		}

		public bool OnPercentCompleted( int percentCompleted )
		{
			return OnProgress( _container, percentCompleted );
		}

		internal bool OnProgress( Container container, int percent )
		{
			if( null == _defaultHandler ) 
			{
				return true;
			}

			// With previous 20, current 50 and percent 40, this reports 20 + 30*40/100 = 32;
			// integer division truncates. A false result from the handler sets StopFlag.
			StopFlag = !_defaultHandler( _container, _previousStep + _delta*percent/100 );
			// A non-stoppable step returns true even when StopFlag is set.
			return _isStoppable ? !StopFlag : true;
		}

		public void RestoreDefaultHandler()
		{
			if( null != _container ) 
			{
				_container.ProgressHandler = _defaultHandler;
			}
		}

		public void Dispose()
		{
			RestoreDefaultHandler();
		}
	}
}
