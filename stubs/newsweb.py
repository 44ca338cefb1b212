"""Stand-in for the web that this machine cannot reach: a mitmproxy addon that answers every
request to the feed server news.google.com and to the link-preview services
linkservice.newsapp.example (primary) and linkservice2.newsapp.example (secondary) itself, from
the files under stubs/site/. Started by stubs/with-web.
"""
import html
import json
import os
import re
import urllib.parse
from html.parser import HTMLParser

from mitmproxy import http

SITE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "site")
FEEDS = "news.google.com"
PRIMARY = "linkservice.newsapp.example"
SECONDARY = "linkservice2.newsapp.example"
RSS = ('<?xml version="1.0" encoding="UTF-8"?>\n<rss version="2.0" xmlns:media="http://search.yahoo.com/mrss/" '
       'xmlns:feedburner="http://rssnamespace.org/feedburner/ext/1.0"><channel><title>{}</title>\n{}\n</channel></rss>\n')


def stored(relative):
    """The file at a path under site/; a folder is served from its file index."""
    path = os.path.normpath(os.path.join(SITE, relative))
    if not path.startswith(SITE + os.sep):
        return None
    if os.path.isdir(path):
        path = os.path.join(path, "index")
    if not os.path.isfile(path):
        return None
    with open(path, encoding="utf-8") as f:
        return f.read()


def found_items(edition, words):
    """The edition's stored items whose title or description holds every word, each link (or item
    without one) once."""
    items, links = [], set()
    for folder, _, files in os.walk(os.path.join(SITE, FEEDS, edition)):
        for name in sorted(files):
            with open(os.path.join(folder, name), encoding="utf-8") as f:
                for item in re.findall(r"<item>.*?</item>", f.read(), re.S):
                    text = " ".join(re.findall(r"<(?:title|description)>(.*?)</(?:title|description)>", item, re.S))
                    text = html.unescape(text).lower()
                    link = "".join(re.findall(r"<link>(.*?)</link>", item, re.S)) or item
                    if link not in links and all(word in text for word in words):
                        links.add(link)
                        items.append(item)
    return items


def feed(request):
    edition = os.path.basename(request.query.get("ned", "us"))
    path = urllib.parse.unquote(urllib.parse.urlsplit(request.path).path)
    for prefix in ("/news/rss/search/section/q/", "/news/rss/headlines/section/geo/"):
        if path.startswith(prefix):
            words = path[len(prefix):].lower().split()
            body = RSS.format(html.escape(path[len(prefix):]), "\n".join(found_items(edition, words)))
            return http.Response.make(200, body, {"Content-Type": "application/rss+xml; charset=UTF-8"})
    body = stored(os.path.join(FEEDS, edition) + path)
    if body is None:
        return http.Response.make(404, "Not Found", {"Content-Type": "text/plain"})
    return http.Response.make(200, body, {"Content-Type": "application/rss+xml; charset=UTF-8"})


class MetaTags(HTMLParser):
    def __init__(self):
        super().__init__()
        self.image = None
        self.description = None

    def handle_starttag(self, tag, attrs):
        attrs = dict(attrs)
        if tag == "meta" and attrs.get("property") == "og:image":
            self.image = attrs.get("content")
        if tag == "meta" and attrs.get("name") == "description":
            self.description = attrs.get("content")


def link_data(request):
    """The preview of the page that the link names, from its og:image and description tags. A link
    with a query names the page stored as <path>?<query>. The primary keeps its own copy of the
    image, so it answers an error when the image is not stored."""
    parts = urllib.parse.urlsplit(request.query.get("link", ""))
    page = stored(parts.netloc + (parts.path or "/") + ("?" + parts.query if parts.query else "")) if parts.netloc else None
    answer = {"status": "error"}
    if page is not None:
        tags = MetaTags()
        tags.feed(page)
        answer = {"status": "ok"}
        if tags.image:
            answer["image"] = tags.image
            if request.pretty_host == PRIMARY:
                image = urllib.parse.urlsplit(tags.image)
                if stored(image.netloc + image.path) is None:
                    return http.Response.make(200, json.dumps({"status": "error"}), {"Content-Type": "application/json"})
                answer["image"] = "http://" + PRIMARY + "/image?url=" + urllib.parse.quote(tags.image, safe="")
        if tags.description:
            answer["description"] = tags.description
    return http.Response.make(200, json.dumps(answer), {"Content-Type": "application/json"})


def request(flow):
    host = flow.request.pretty_host
    if host == FEEDS:
        flow.response = feed(flow.request)
    elif host in (PRIMARY, SECONDARY):
        flow.response = link_data(flow.request)
