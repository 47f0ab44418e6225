/*
 * Generic delegate type for a two-argument action that returns nothing.
 */
namespace cliext
{
	internal delegate void binary_delegate_noreturn<TArg1, TArg2>(TArg1 arg1, TArg2 arg2);
}
