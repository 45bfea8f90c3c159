// The namespace that the permission bulk sanction page (118) imports; it uses nothing from it.
namespace Settings { }
