/*
 * Exposes a MediaOrganization, a placement axis flag and table layout settings collection.
 */
namespace Ralralin.UserControls
{
    internal interface IMediaOrganizationHost
    {
        bool PlaceAlongVerticalAxisFirst { get; }
        MediaOrganization MedOr { get; }
        void CollectTableLayoutSettings();
    }
}
