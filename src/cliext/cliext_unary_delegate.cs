/*
 * Generic delegate type for a one-argument function that returns a result.
 */
namespace cliext
{
	internal delegate TResult unary_delegate<TArg, TResult>(TArg arg);
}
