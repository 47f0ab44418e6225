// The namespace that Form1.3.cs imports; the project keeps no generated resources in it.
namespace rivals.Properties
{
}
