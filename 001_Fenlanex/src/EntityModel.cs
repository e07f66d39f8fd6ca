namespace FenlaNex
{
	//This is an abstract base class for models.
	public abstract class EntityModel
	{
	}
}
