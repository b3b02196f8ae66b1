namespace Ralralin
{
}
