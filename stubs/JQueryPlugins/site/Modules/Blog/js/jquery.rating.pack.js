/*
 * Stands in for jquery.rating.pack.js, the packed build of the jQuery Star Rating plugin (fyneworks.com), which no
 * package registry serves. The page includes it after jquery.rating.js, which already defines $.fn.rating.
 */
