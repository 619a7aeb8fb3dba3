// Stand-in for the workflow engine's FlowWork: the engine is not part of this project.
// It hands its FlowWork to RunDynamic, whose compiled class keeps it as CurFlowWork; this empty class lets that code compile and run.
namespace PRITATO.GongZuoLiu.FlowWork
{
	public class FlowWork
	{
	}
}
