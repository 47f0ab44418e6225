/*
 * Generic delegate type for a one-argument action that returns nothing.
 */
namespace cliext
{
	internal delegate void unary_delegate_noreturn<TArg>(TArg arg);
}
