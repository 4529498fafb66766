namespace Quavito.Hematology.Repositories
{
}
