namespace Ralralin.DocClasses.Pressures { public class Footscan { } }
