/*
 * Generic delegate type for a two-argument function that returns a result.
 */
namespace cliext
{
	internal delegate TResult binary_delegate<TArg1, TArg2, TResult>(TArg1 arg1, TArg2 arg2);
}
