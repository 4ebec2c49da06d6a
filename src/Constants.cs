/*
 * Enumerates the size and annotation choices for the AN_PlusBtn settings.
 */
using UnityEngine;

public enum AN_PlusBtnSize {
	
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
	
}


public enum AN_PlusBtnAnnotation {
	
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
