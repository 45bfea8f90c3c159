// G18: the encashment days answer's imports.
namespace DALDataAccessLayer { }
