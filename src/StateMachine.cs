// A state the machine enters, runs every frame and leaves.
public abstract class State
{
	public abstract void Enter();
	public abstract void Execute();
	public abstract void Exit();
}

// Holds the current state and switches between states.
public class StateMachine
{
	private State currentState;

	public void ChangeState(State s)
	{
		if(currentState != null)
			currentState.Exit();
		currentState = s;
		if(currentState != null)
			currentState.Enter();
	}

	public State GetCurrentState()
	{
		return currentState;
	}

	public void Update()
	{
		if(currentState != null)
			currentState.Execute();
	}
}
